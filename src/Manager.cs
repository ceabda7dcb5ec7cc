/*
 * Keeps the player's progress, prices, scores and audio settings on one object that survives scene
 * loads, and mirrors them to a JSON save file under the persistent data path. Awake loads the file
 * and writes it straight back, and each Save writes and then reloads. Other scripts find this
 * object by the name "m" and call ClickPlay or PlaySound, which use the audio sources Start
 * fetches. Reset zeroes the in-app Nuggets balance and restores the starting values.
 */
using UnityEngine;
using System;
using System.IO;

public class Manager : MonoBehaviour
{

    public int lNumberOfCharacters;
    public int lCoins;
    public int lStageCompleted;
    public int lNumberOfStages;
    public int lCurrentCharacter;
    public int lCurrentLevel;
    public int lcurrentTarget;
    public int[] lPrice = new int[50];
    public int[] lTargetPrice = new int[50];
    public int[] BlackBalloonCounts = new int[50];
    public bool lIsFirstPlay;
    public bool lMusic;
    /// <summary>
    /// Sound effects play only while this is false, because ClickPlay and PlaySound test it
    /// negated.
    /// </summary>
    public bool lSFX;
    public  bool IsGameOver;
    public int[] lHighScore = new int[100];
    public AudioClip clickSound;
    public AudioClip reload;
    public AudioClip BGMusic;
    public AudioClip handgun;
    public AudioClip Bazooka;
    public AudioClip TommyGun;
    public AudioClip TargetHit;
    public AudioClip Win;
    public AudioClip TimeOut;
    public AudioClip BlackHit;
    public AudioClip nonBlackBallonn;
    public AudioClip notDestroable;
    public AudioClip delta;
    public AudioClip last10;


    public AudioSource aud;
    public AudioSource audBG;
    public GameObject[] Characters;
    void Awake()
    {


        DontDestroyOnLoad(this.gameObject);
        Load();
        // Writing right after loading creates the save file on the first run, and Reset only acts
        // when that file exists.
        Save();
     

    }



    void Start()
    {
      
        audBG = gameObject.GetComponent<AudioSource>();
        // Effects play on the first child's AudioSource, so that child must exist or GetChild
        // throws.
        aud = gameObject.transform.GetChild(0).GetComponent<AudioSource>();
        lcurrentTarget = lStageCompleted;

    }
    public void ClickPlay()
    {
        if (!lSFX)
        {
            aud.PlayOneShot(clickSound);
        }
    }

    public void PlaySound( AudioClip clip) {
        if (!lSFX)
        {
            aud.PlayOneShot(clip);
        }
    }
    public void Save()
    {
        PlayerData data = new PlayerData();
        data.Coins = lCoins;
        data.IsFirstPlay = lIsFirstPlay;
        data.price = lPrice;
        data.StageCompleted = lStageCompleted;
        data.SFX = lSFX;
        data.Music = lMusic;
        data.Targetprice = lTargetPrice;
        data.HighScore = lHighScore;
        data.CurrentCharacter = lCurrentCharacter;
        File.WriteAllText(Application.persistentDataPath + "/zzzzzzzzzz.dat", JsonUtility.ToJson(data));
        // Reloading makes the saved fields match exactly what was serialized; fields that
        // PlayerData lacks, such as lNumberOfStages, are left untouched.
        Load();
    }
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/zzzzzzzzzz.dat"))
        {
            PlayerData data;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/zzzzzzzzzz.dat"));
            }
            catch (ArgumentException)
            {
                return;
            }
            if (data == null)
            {
                return;
            }
            lStageCompleted = data.StageCompleted;
            lCoins = data.Coins;
            lIsFirstPlay = data.IsFirstPlay;
            lPrice = data.price;
            lMusic = data.Music;
            lSFX = data.SFX;
            lTargetPrice = data.Targetprice;
            lCurrentCharacter = data.CurrentCharacter;
            lHighScore = data.HighScore;
        }
    }
    public  void Reset()
    {
        if (File.Exists(Application.persistentDataPath + "/zzzzzzzzzz.dat"))
        {
            // Takes away the whole Nuggets balance, so a reset also empties the in-app currency.
            int nugs = Soomla.Store.StoreInventory.GetItemBalance ("Nuggets");
            Soomla.Store.StoreInventory.TakeItem ("Nuggets", nugs);
            
            
            lStageCompleted = 0;
            lCoins = 0;
            lIsFirstPlay = true;
            lMusic = false;
            lSFX = false;
            lCurrentCharacter = 0;

            for (int i = 0; i < 50; i++)
            {
                lPrice[i] = 0;
                lTargetPrice[i] = 0;
                lHighScore[i] = 0;
            }
            // Restores the starting values for the first six slots; the other slots stay zero.
            lTargetPrice[0] = 700;
            lTargetPrice[1] = 600;
            lTargetPrice[2] = 400;
            lTargetPrice[3] = 6000;
            lTargetPrice[4] = 900;
            lTargetPrice[5] = 1200;

            lPrice[0] = 0;
            lPrice[1] = 1700;
            lPrice[2] = 800;
            lPrice[3] = 3000;
            lPrice[4] = 400;
            lPrice[5] = 1300;
            Save();

           

        }
    }
}
/// <summary>
/// JsonUtility uses these field names as the JSON keys, so renaming a field stops existing save
/// files from filling it.
/// </summary>
[Serializable]
public class PlayerData
{
    public int Coins;
    public int[] price = new int[50];
    public int StageCompleted;
    public int CurrentCharacter;
    public bool Music;
    public bool SFX;
    public bool IsFirstPlay = true;
    public int[] Targetprice = new int[50];
    public int[] HighScore = new int[100];

    



}
