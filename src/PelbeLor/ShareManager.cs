/*
 * Enforces a 30-minute cooldown on the bonus share, stored in PlayerPrefs as a Unix timestamp so
 * it survives restarts. Initialize loads the last share time or, on the first run, back-dates it
 * by 30 minutes. IsBonusShareEnable checks against that time, and BonusShare and CancelBonusShare
 * both restart the cooldown.
 */
namespace PelbeLor
{
    public class ShareManager : PelbeLor.Library.Unity.TMonoSingleton<ShareManager>
    {
        private const string m_kLastBonusShareKey = "LastBonusShareKey";
        private System.DateTime m_lastBonusShareTime;
        private const int m_kShareLimitMinute = 30;

        public override void Initialize()
        {
            if (UnityEngine.PlayerPrefs.HasKey(m_kLastBonusShareKey))
            {
                m_lastBonusShareTime = PelbeLor.Library.Utility.ConvertFromUnixTimestamp(UnityEngine.PlayerPrefs.GetInt(m_kLastBonusShareKey));
            }
            else
            {
                // Back-dating by the full limit makes the bonus available right after the first
                // launch.
                m_lastBonusShareTime = System.DateTime.UtcNow.AddMinutes(-m_kShareLimitMinute);
                saveLastBonusShareTime();
            }
        }

        private void saveLastBonusShareTime()
        {
            UnityEngine.PlayerPrefs.SetInt(m_kLastBonusShareKey, PelbeLor.Library.Utility.ConvertToUnixTimestamp(m_lastBonusShareTime));
        }

        public bool IsBonusShareEnable()
        {
            // The check is strict: after a share at time T, the next bonus opens only once the
            // current time is later than T plus 30 minutes.
            return m_lastBonusShareTime.AddMinutes(m_kShareLimitMinute) < System.DateTime.UtcNow;
        }

        public void BonusShare(ShareType type, string message, UnityEngine.Texture2D texture)
        {
            switch (type)
            {
                case ShareType.kTwitter:
                    break;
                case ShareType.kFacebook:
                    break;
            }
            updateShareTime();
        }
        /// <summary>
        /// Cancelling starts the cooldown just as a completed share does.
        /// </summary>
        public void CancelBonusShare()
        {
            updateShareTime();
        }

        private void updateShareTime()
        {
            m_lastBonusShareTime = System.DateTime.UtcNow;
            saveLastBonusShareTime();
        }
    }
}
