/*
 * Keeps global game state in one persistent singleton. On Start it loads settings, level and gold
 * from PlayerPrefs, writing defaults on first run, and it writes them back on quit or loss of
 * focus. It also runs one async scene load at a time and plays sound effects only while sound is
 * enabled. With allowActivation false, the caller must later set AsyncScene.allowSceneActivation
 * to finish the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public enum Status
{
    Home, Play, Pause, inGame, Store, Setting
}
public enum Sound
{
    Lock, Kick, Button, Goal
}

/// <summary>
/// Stored as JSON under the "Setting" key. JsonUtility needs Serializable and public fields, and
/// the constructor's values are the first-run defaults.
/// </summary>
[System.Serializable]
public class SaveSetting
{
    public bool EnableSound;
    public bool EnableVibrate;
    public int ClothNum;
    public int BallNum;
    public int OtherNum;
    public List<int> HasCloth;
    public List<int> HasBall;
    public List<int> HasOther;
    public int HighestOneMinScore;
    public SaveSetting()
    {
        EnableSound = true;
        EnableVibrate = true;
        ClothNum = 0;
        BallNum = 0;
        OtherNum = 0;
        // Each owned list starts with id 0, so the selected numbers of 0 refer to owned entries
        // from the start.
        HasCloth = new List<int>() { 0 };
        HasBall = new List<int>() { 0 };
        HasOther = new List<int>() { 0 };
        HighestOneMinScore = 0;
    }
}

public class GameManager_st : Singleton_st<GameManager_st>
{
    /// <summary>
    /// Non-null only while a load is running; MyLoadScene uses it as its busy flag.
    /// </summary>
    public AsyncOperation AsyncScene { get; private set; }
    public string CurrentScene { get; private set; }

    public Status GameStatus;
    public int Level;
    public int Gold;

    public SaveSetting Setting;
    AudioSource Audio;
    public AudioClip KickSound;
    public AudioClip LockSound;
    public AudioClip ButtonSound;
    public AudioClip GoalSound;

    protected override void Awake()
    {
        base.Awake();
        AsyncScene = null;
        CurrentScene = "GM_se";
        GameStatus = Status.Home;
        Audio = GetComponent<AudioSource>();
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("Setting"))
            Setting = JsonUtility.FromJson<SaveSetting>(PlayerPrefs.GetString("Setting"));
        else
        {
            Setting = new SaveSetting();
            PlayerPrefs.SetString("Setting", JsonUtility.ToJson(Setting));
        }
        if (PlayerPrefs.HasKey("Level"))
            Level = PlayerPrefs.GetInt("Level");
        else
        {
            Level = 1;
            PlayerPrefs.SetInt("Level", Level);
        }
        
        if (PlayerPrefs.HasKey("Gold"))
            Gold = PlayerPrefs.GetInt("Gold");
        else
        {
            Gold = 100;
            PlayerPrefs.SetInt("Gold", Gold);
        }
    }

    /// <summary>
    /// Calls made while a load is in progress are ignored, not queued.
    /// </summary>
    public void MyLoadScene(string sceneName, bool allowActivation = true)
    {
        if (AsyncScene == null)
        {
            StartCoroutine(MyLoadScene_Helper(sceneName, allowActivation));
        }
    }

    IEnumerator MyLoadScene_Helper(string sceneName, bool allowActivation)
    {
        AsyncScene = SceneManager.LoadSceneAsync(sceneName);
        AsyncScene.allowSceneActivation = allowActivation;
        // With allowActivation false, isDone stays false until allowSceneActivation is set true
        // elsewhere, so the coroutine waits here.
        while (!AsyncScene.isDone)
            yield return null;
        AsyncScene = null;
        CurrentScene = sceneName;
    }
    
    public void MyQuit()
    {
        // Unlike OnApplicationFocus, this does not call PlayerPrefs.Save and leaves flushing to
        // Unity's own quit handling.
        PlayerPrefs.SetInt("Level", Level);
        PlayerPrefs.SetInt("Gold", Gold);
        PlayerPrefs.SetString("Setting", JsonUtility.ToJson(Setting));
        Application.Quit();
    }
    
    /// <summary>
    /// When focus is lost, all three values are written and flushed with PlayerPrefs.Save.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            PlayerPrefs.SetInt("Level", Level);
            PlayerPrefs.SetInt("Gold", Gold);
            PlayerPrefs.SetString("Setting", JsonUtility.ToJson(Setting));
            PlayerPrefs.Save();
        }
    }

    public void PlaySound(Sound s)
    {
        if(Setting.EnableSound)
        {
            switch (s)
            {
                case Sound.Lock:
                    Audio.PlayOneShot(LockSound);
                    break;
                case Sound.Kick:
                    Audio.PlayOneShot(KickSound);
                    break;

                case Sound.Button:
                    Audio.PlayOneShot(ButtonSound);
                    break;
                case Sound.Goal:
                    Audio.PlayOneShot(GoalSound);
                    break;
            }
        }
    }
}
