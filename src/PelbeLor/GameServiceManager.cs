using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace PelbeLor
{
    public class GameServiceManager : PelbeLor.Library.Unity.TMonoSingleton<GameServiceManager>
    {
        bool m_isConnected = false;
        const string m_kGooglePlayLoginSuccessKey = "GooglePlaySuccess";
        const string m_kGooglePlayLoginTryKey = "GooglePlayTry";
        public bool isConnected
        {
            get { return m_isConnected; }
        }

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// Asks for sign-in only when not yet signed in; when already signed in the flag stays
        /// false, so reports are skipped.
        /// </summary>
        override public void Initialize()
        {
            m_isConnected = false;
            if (!Social.localUser.authenticated)
            {
                Social.localUser.Authenticate((bool suc) => 
                {
                    if(suc)
                    {
                        m_isConnected = true;
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing unless sign-in succeeded; results are ignored.
        /// </summary>
        public void IncrementAchievement(string id, float per)
        {
            if (!isConnected)
            {
                return;
            }
            
            Social.ReportProgress(id, per, (bool suc) => 
            {
                if(suc)
                {
                    
                }
            });
        }

        public void IncrementAchievement(float per)
        {
            if (!isConnected)
            {
                return;
            }

            Social.ReportProgress(string.Empty, per, (bool suc) =>
            {
                if (suc)
                {

                }
            });
        }

        public void SubmitScore(int score)
        {
            if (!isConnected)
            {
                return;
            }

            Social.ReportScore((long)score, string.Empty, (bool suc) =>
            {
                if (suc)
                {

                }
            });
        }

        public void SubmitScore(string id, int score)
        {
            if (!isConnected)
            {
                return;
            }

            Social.ReportScore((long)score, id, (bool suc) =>
            {
                if (suc)
                {

                }
            });
        }

        /// <summary>
        /// When not connected it starts sign-in and also shows the UI at once, so after a
        /// successful sign-in it is shown twice.
        /// </summary>
        public void ShowLeaderBoardsUI()
        {
            if(!isConnected)
            {
                Social.localUser.Authenticate((bool suc) =>
                {
                    if(suc)
                    {
                        Social.ShowLeaderboardUI();
                    }
                });
            }
            
            Social.ShowLeaderboardUI();
        }

        public void ShowAchivmentsUI()
        {
            if (!isConnected)
            {
                Social.localUser.Authenticate((bool suc) => {
                    if (suc)
                    {
                       
                        Social.ShowAchievementsUI();
                    }
                });
            }

            Social.ShowAchievementsUI();
        }
    }
}
