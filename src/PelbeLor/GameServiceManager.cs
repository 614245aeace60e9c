/*
 * Wraps Unity's Social API for sign-in, leaderboard scores, achievement progress and the
 * platform's leaderboard and achievement screens. A cached connection flag gates every call.
 * Initialize seeds the flag from the local user's authentication state, and any successful sign-in
 * callback sets it again. While the flag is false, score and progress reports are dropped
 * silently. The two screen-opening methods instead start a sign-in and open their screen only once
 * it succeeds. The single-argument overloads report against the class's default leaderboard and
 * achievement ids.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace PelbeLor
{
    public class GameServiceManager : PelbeLor.Library.Unity.TMonoSingleton<GameServiceManager>
    {
        /// <summary>
        /// Only ever goes from false to true here; a failed or cancelled sign-in leaves it false,
        /// so later reports keep returning early.
        /// </summary>
        bool m_isConnected = false;
        const string m_kGooglePlayLoginSuccessKey = "GooglePlaySuccess";
        const string m_kGooglePlayLoginTryKey = "GooglePlayTry";
        const string m_kDefaultLeaderboardId = "YOUR_LEADERBOARD_ID";
        const string m_kDefaultAchievementId = "YOUR_ACHIEVEMENT_ID";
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
        /// Asks for sign-in only when not yet signed in; a user already signed in is connected.
        /// </summary>
        override public void Initialize()
        {
            m_isConnected = Social.localUser.authenticated;
            if (!Social.localUser.authenticated)
            {
                // The flag is set only inside the callback, so it reflects the sign-in result only
                // once the callback has run.
                Social.localUser.Authenticate((bool suc) => 
                {
                    if(suc)
                    {
                        m_isConnected = true;
                    }
                });
            }
        }

        public void IncrementAchievement(string id, float per)
        {
            if (!isConnected)
            {
                return;
            }
            
            // The progress value is passed through as given; ClearStage passes 100.0f, which
            // Unity's Social API treats as fully completed.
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

            Social.ReportProgress(m_kDefaultAchievementId, per, (bool suc) =>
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

            // The score goes to the default leaderboard id constant; use the two-argument overload
            // for any other board.
            Social.ReportScore(score, m_kDefaultLeaderboardId, (bool suc) =>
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

            Social.ReportScore(score, id, (bool suc) =>
            {
                if (suc)
                {

                }
            });
        }

        /// <summary>
        /// When not connected it starts sign-in and shows the UI only after a successful sign-in.
        /// </summary>
        public void ShowLeaderBoardsUI()
        {
            if(!isConnected)
            {
                Social.localUser.Authenticate((bool suc) =>
                {
                    if(suc)
                    {
                        m_isConnected = true;
                        Social.ShowLeaderboardUI();
                    }
                });
                return;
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
                        m_isConnected = true;
                        Social.ShowAchievementsUI();
                    }
                });
                return;
            }

            Social.ShowAchievementsUI();
        }
    }
}
