/*
 * Keeps the player's progress, a total attempt count and the list of cleared stages, in a
 * serializable class. That class is stored in PlayerPrefs as base64-encoded binary under one key.
 * Initialize loads it, or creates and saves a fresh one on first run, and both paths make sure the
 * first stage's unlock flag exists. Clearing a stage for the first time saves progress and reports
 * scores and stage-milestone achievements through GameServiceManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UserProperty
{
    public int totalAttempts = 0;
    public List<int> clearList = new List<int>();
}

public class UserManager : PelbeLor.Library.Unity.TMonoSingleton<UserManager>
{

    private UserProperty m_userProperty;
    private const string m_kUserString = "UserProperty";

    /// <summary>
    /// Reads the in-memory value, which includes attempts counted since the last save.
    /// </summary>
    public int TotalAttemtps
    {
        get
        {
            return m_userProperty.totalAttempts;
        }
    }

    override public void Initialize()
    {
        loadProperty();
    }

    void initProperty()
    {
        m_userProperty = new UserProperty();
        PlayerPrefs.SetInt("stageLock1", 1);
        saveProperty();
    }
        

    public bool SaveProperty(bool isForce)
    {
        return saveProperty(isForce);
    }

    bool saveProperty(bool isForce = false)
    {
        bool res = save(m_userProperty, m_kUserString);
        if (!res)
        {
            return false;
        }
        return true;
    }

    bool save(UserProperty property, string key)
    {
        // The serialized bytes are base64-encoded because PlayerPrefs stores strings, and Save
        // writes them out immediately rather than waiting for application exit.
        byte[] propBytes = PelbeLor.Library.BinaryUtil<UserProperty>.Serialize(property);
        PlayerPrefs.SetString(key, PelbeLor.Library.Utility.BytesToBase64String(propBytes));
        PlayerPrefs.Save();
        return true;
    }


    bool loadProperty()
    {
        if (PlayerPrefs.HasKey(m_kUserString))
        {
            m_userProperty = PelbeLor.Library.BinaryUtil<UserProperty>.Deserialize(PelbeLor.Library.Utility.Base64StringToBytes(PlayerPrefs.GetString(m_kUserString)));
            // A save that lacks the unlock flag gets it here, so stage 1 stays playable.
            if(!PlayerPrefs.HasKey("stageLock1"))
            {
                PlayerPrefs.SetInt("stageLock1", 1);
            }

        }
        else
        {
            initProperty();
        }

        return true;
    }

    public bool IsClearStage(int stage)
    {
        return !(0 == m_userProperty.clearList.Find((int x) => { return x == stage; }));
    }


    public void ClearStage(int stage)
    {
        if(!IsClearStage(stage))
        {
            m_userProperty.clearList.Add(stage);
            saveProperty();
            PelbeLor.GameServiceManager.Instance.SubmitScore("YOUR_LEADERBOARD_ID_CLEARED_STAGE", stage);

            if (stage == LogicConstants.kMaxStage)
            {
                PelbeLor.GameServiceManager.Instance.SubmitScore("YOUR_LEADERBOARD_ID_TOTAL_ATTEMPTS", m_userProperty.totalAttempts);
            }

            // Thresholds are cumulative: clearing stage 30 reports the 10 and 25 achievements,
            // each at full progress.
            if (stage >= 10 )
            {
                PelbeLor.GameServiceManager.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_STAGE_10", 100.0f);
            }

            if (stage >= 25)
            {
                PelbeLor.GameServiceManager.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_STAGE_25", 100.0f);
            }

            if (stage >= 50)
            {
                PelbeLor.GameServiceManager.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_STAGE_50", 100.0f);
            }

            if (stage >= 75)
            {
                PelbeLor.GameServiceManager.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_STAGE_75", 100.0f);
            }

            if (stage >= 100)
            {
                PelbeLor.GameServiceManager.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_STAGE_100", 100.0f);
            }

        }
    }

    public int LastClearStage()
    {
        // Counts cleared stages rather than taking the highest number, e.g. clears of 1, 2 and 5
        // give 3.
        return m_userProperty.clearList.Count;
    }

    public void IncreaseAttempts()
    {
        // Not saved here; the new count is persisted by the next save.
        m_userProperty.totalAttempts++;
    }

    public void SetTest()
    {
        // Unlocks stages 2 to 4 and clears every stage index below kMaxStage through ClearStage,
        // which triggers its saves and reports.
        PlayerPrefs.SetInt("stageLock2", 1);
        PlayerPrefs.SetInt("stageLock3", 1);
        PlayerPrefs.SetInt("stageLock4", 1);
        for(int i=0; i< LogicConstants.kMaxStage; i++)
        {
            ClearStage(i);
        }
    }
}
