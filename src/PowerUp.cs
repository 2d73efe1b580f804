/*
 * Tracks four power-ups, each held as 0 or 1 in static fields and persisted in PlayerPrefs, along
 * with their textures, messages and random weights. ChoosePowerUp draws a weighted random type
 * among those not yet held, and OfferStartPowerUp is an immediate-mode GUI routine meant to be
 * called every frame: it shows an offer dialog, then a congratulations window, and grants the
 * chosen power-up when that window closes. Progress between frames lives in powerUpOffered,
 * powerUpChosen, buttonPressed and congratsStartTime. LoadImages must run before drawing, and the
 * offer only appears after WaitedForPlay has been called.
 */
using UnityEngine;
using System;

public static class PowerUp
{
    /// <summary>
    /// Each is 0 when not held and 1 when held; the sum checks below treat a total of 4 as all
    /// held.
    /// </summary>
    public static int bullet;
    public static int bulletRIP;
    public static int armor;
    public static int speed;

    public static float speedIncreasePercentage = 0.25f;
    
    /// <summary>
    /// Moves OfferStartPowerUp from the offer dialog to the congratulations window; set when the ad
    /// button is pressed or when nothing was offered.
    /// </summary>
    public static bool buttonPressed = false;

    /// <summary>
    /// Keeps the same random choice across frames until the congratulations window closes.
    /// </summary>
    static bool powerUpChosen = false;
    static bool congratsDismissed = false;
    static float congratsStartTime = 0f;

    static bool m_PlayerDied;
    static bool m_NoPowerUp;
    static bool m_WaitedForPlay = false;

    public static PowerUp.Type powerUpOffered;

    public enum Type
    {
        bullet,
        bulletRIP,
        armor,
        speed,
        none
    }

    //get persistent powerups
    public static void Load()
    {
        bullet = PlayerPrefs.GetInt("bulletBonus");
        bulletRIP = PlayerPrefs.GetInt("bulletRIPBonus");
        armor = PlayerPrefs.GetInt("armorBonus");
        speed = PlayerPrefs.GetInt("speedBonus");

        PlayerPrefs.Save();
    }

    //save powerups
    public static void Save()
    {
        PlayerPrefs.SetInt("bulletBonus", bullet);
        PlayerPrefs.SetInt("bulletRIPBonus", bulletRIP);
        PlayerPrefs.SetInt("armorBonus", armor);
        PlayerPrefs.SetInt("speedBonus", speed);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads entries 17 to 31 of imgs, so the array needs at least 32 textures. Slot 0 is the icon
    /// for a power-up not held, slot 1 for one held or just offered, and slot 2 the large image
    /// FindImage returns.
    /// </summary>
    public static void LoadImages(Texture[] imgs)
    {
        PowerUp.Image.bullet[1] = imgs[17];
        PowerUp.Image.bullet[0] = imgs[18];
        PowerUp.Image.bullet[2] = imgs[19];

        PowerUp.Image.armor[1] = imgs[20];
        PowerUp.Image.armor[0] = imgs[21];
        PowerUp.Image.armor[2] = imgs[22];

        PowerUp.Image.speed[1] = imgs[23];
        PowerUp.Image.speed[0] = imgs[24];
        PowerUp.Image.speed[2] = imgs[25];

        PowerUp.Image.bulletRIP[1] = imgs[26];
        PowerUp.Image.bulletRIP[0] = imgs[27];
        PowerUp.Image.bulletRIP[2] = imgs[28];

        PowerUp.Image.back = imgs[29];
        PowerUp.Image.button = imgs[30];
        PowerUp.Image.cornerScreen = imgs[31];
    }

    

    public static class Image
    {
        public static Texture[] bullet = new Texture[3];
        public static Texture[] bulletRIP = new Texture[3];
        public static Texture[] armor = new Texture[3];
        public static Texture[] speed = new Texture[3];

        public static Texture back;
        public static Texture button;
        public static Texture cornerScreen;

        
    }

    public static class Message
    {
        public static string congratsWithPowerUp = "This Power Up is yours until you die.";
        public static string congratsNone = "You have earned All of the PowerUps!\nNow go out and see the World!";
    }

    public static class Probability
    {
        //amounts map to any number; the higher the number compared to others, the more likely
        public static float bullet = 20f;
        public static float bulletRIP = 10f;
        public static float armor = 20f;
        public static float speed = 20f;
        public static float none = 30f;
    }

    /// <summary>
    /// Returns none at once when all four are held. The 0.01 starting sum leaves a small slice past
    /// the last weight that also yields none. With all four free the sum is 70.01; with
    /// noneIsOption it grows by about 30.004 to about 100.01, and a draw of 55 passes bullet (below
    /// 20), bulletRIP (below 30) and armor (below 50) and lands in speed (below 70).
    /// </summary>
    public static PowerUp.Type ChoosePowerUp(bool noneIsOption)
    {
        if (bullet + bulletRIP + armor + speed == 4)
        {
            return PowerUp.Type.none;
        }

        float probabilitySum = 0.01f;
        if (bullet != 1)
        {
            probabilitySum += Probability.bullet;
        }
        if (bulletRIP != 1)
        {
            probabilitySum += Probability.bulletRIP;
        }
        if (armor != 1)
        {
            probabilitySum += Probability.armor;
        }
        if (speed != 1)
        {
            probabilitySum += Probability.speed;
        }
        if (noneIsOption)
        {
            // Scales the none weight by the share of weights still available, so none keeps the
            // same ratio to them: with bullet held, 50.01/70.001 times 30 adds about 21.43.
            probabilitySum += (probabilitySum / (Probability.bullet + Probability.bulletRIP + Probability.armor + Probability.speed + .001f)) * Probability.none;
        }

        float random = UnityEngine.Random.Range(0f, probabilitySum);
        float accumulator = 0f;
        if (bullet != 1)
        {
            accumulator += Probability.bullet;
            if (random < accumulator)
            {
                return PowerUp.Type.bullet;
            }
        }
        if (bulletRIP != 1)
        {
            accumulator += Probability.bulletRIP;
            if (random < accumulator)
            {
                return PowerUp.Type.bulletRIP;
            }
        }
        if (armor != 1)
        {
            accumulator += Probability.armor;
            if (random < accumulator)
            {
                return PowerUp.Type.armor;
            }
        }
        if (speed != 1)
        {
            accumulator += Probability.speed;
            if (random < accumulator)
            {
                return PowerUp.Type.speed;
            }
        }
        
        return PowerUp.Type.none;
    }

    /// <summary>
    /// Any other type, including none, yields a newly constructed Texture instead of a loaded
    /// image.
    /// </summary>
    public static Texture FindImage(PowerUp.Type powerUpType)
    {
        if (powerUpType == PowerUp.Type.bullet)
        {
            return Image.bullet[2];
        }
        else if (powerUpType == PowerUp.Type.bulletRIP)
        {
            return Image.bulletRIP[2];
        }
        else if (powerUpType == PowerUp.Type.armor)
        {
            return Image.armor[2];
        }
        else if (powerUpType == PowerUp.Type.speed)
        {
            return Image.speed[2];
        }
        else
        {
            return new Texture();
        }
    }

    /// <summary>
    /// Returns true when the flow is finished or has nothing to show, and false while a window is
    /// still up and the caller should call it again next frame.
    /// </summary>
    public static bool OfferStartPowerUp(GUIStyle GameStyle)
    {
        Load();

        if (bullet + armor + speed + bulletRIP >= 4 || PlayerPrefs.GetInt("NoStartPowerUp") == 1)
        {
            return true;
        }

        // Shows at most one offer per day of the year, since closing or declining stores the
        // current DayOfYear, and only after WaitedForPlay.
        if (PlayerPrefs.GetInt("LastPowerUpDay") != DateTime.Now.DayOfYear && m_WaitedForPlay)
        {
            if (!powerUpChosen)
            {
                // Passing false leaves none reachable only through the 0.01 slice, as the all-held
                // case already returned above.
                powerUpOffered = ChoosePowerUp(false);
                powerUpChosen = true;
            }

            GameStyle.fontSize = Screen.width / 35;
            GameStyle.wordWrap = true;
            GameStyle.normal.textColor = Color.white;

            // An offer of none skips the dialog and goes straight to the congratulations window
            // with the all-earned message.
            if (powerUpOffered == PowerUp.Type.none)
            {
                buttonPressed = true;
            }
            else if (!buttonPressed)
            {
				GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.33f, Screen.width * 0.8f, .6f * Screen.height), Image.back);
				
				GameStyle.alignment = TextAnchor.MiddleCenter;
				GameStyle.fontSize = Screen.width/20;

                if (m_PlayerDied)
                {
                    GUI.Label(new Rect(Screen.width * 0.2f, Screen.height * 0.378f, Screen.width * 0.75f, Screen.height * 0.1f), "You died, Power-Up your hero!", GameStyle);
                }
                else
                {
                    GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.35f, Screen.width * 0.5f, Screen.height * 0.1f), "Earn this Power-Up", GameStyle);
                }
                GUI.DrawTexture(new Rect(Screen.width * 0.12f, Screen.height * 0.46f, Screen.height * 0.45f, Screen.height * 0.45f), FindImage(powerUpOffered), ScaleMode.ScaleToFit);
                
                // Without a connection the ad button is replaced by a notice, and
                // InternetPing.RePingOurServer is called on each frame the dialog is drawn.
                if (InternetPing.Instance.m_InternetAvailable)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.14f + Screen.height * 0.45f , Screen.height * 0.55f, Screen.width * 0.72f - Screen.height * 0.45f, (Screen.width * 0.72f - Screen.height * 0.45f)/4f), Image.button))
                    {
                        // The power-up is granted later, when the congratulations window closes;
                        // nothing here checks how the ad ended. Returning false keeps the caller
                        // drawing, and the next frame shows the congratulations window.
                        AdCentral.m_SaveLife = false;
                        
                        AnalyticsManager.Instance.IncrementPowerUpWatches();
                        AnalyticsManager.Instance.SendOffPowerUpVideos();

                        buttonPressed = true;
                        AdCentral.ShowAd("Ad1Launch");

                        InternetPing.Instance.RefreshPingStatus();

                        return false;
                    }
                }
                
                else{ 
                    InternetPing.Instance.RePingOurServer();
                    GUI.Label(new Rect(Screen.width * 0.14f + Screen.height * 0.45f , Screen.height * 0.55f, Screen.width * 0.72f - Screen.height * 0.45f, (Screen.width * 0.72f - Screen.height * 0.45f)/4f), "To be able to earn power-ups connect to the internet");
                    
                }

                GameStyle.fontSize = Screen.width / 35;
                // Declining records today's day so no new offer appears until DayOfYear changes,
                // and grants nothing.
                if (GUI.Button(new Rect(Screen.width * 0.40f + Screen.height * 0.225f, Screen.height * 0.775f, Screen.width * 0.2f, Screen.height * 0.1f), "No Thanks", GameStyle))
                {
                    PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
                    InternetPing.Instance.RefreshPingStatus();
                    return true;
                }
                
                return false;
            }

            //Congrats
            if(congratsStartTime == 0f)
            {
                // Records the first frame of the window so it can close itself after 10 seconds.
                congratsStartTime = Time.timeSinceLevelLoad;
            }
            GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.33f, Screen.width * 0.8f, .6f * Screen.height), Image.back);

            GameStyle.alignment = TextAnchor.MiddleCenter;
            GameStyle.fontSize = Screen.width/20;

            GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.35f, Screen.width * 0.5f, Screen.height * 0.1f), "CONGRATS!!!", GameStyle);
            GUI.DrawTexture(new Rect(Screen.width * 0.12f, Screen.height * 0.46f, Screen.height * 0.45f, Screen.height * 0.45f), FindImage(powerUpOffered));
            // Scales a 306 by 104 unit layout for the corner strip to the width beside the large
            // image. At 1280 by 720, 921.6 minus 324 is 597.6, so cornerScale is about 1.95 and
            // each 64-unit icon is about 125 pixels.
            float cornerScale = ((Screen.width * 0.72f - Screen.height * 0.45f) / 306f);
            GUI.DrawTexture(new Rect(Screen.width * 0.14f + Screen.height * 0.45f, Screen.height * 0.45f, cornerScale * 306f, cornerScale * 104f), Image.cornerScreen);
            // Four icons sit 74 units apart starting at 10; each uses slot 1 when held or just
            // offered, otherwise slot 0.
            GUI.DrawTexture(new Rect(Screen.width * 0.14f + Screen.height * 0.45f + cornerScale * 10f, Screen.height * 0.45f + cornerScale * 30f, cornerScale * 64f, cornerScale * 64f), Image.bullet[(bullet == 1 || powerUpOffered == PowerUp.Type.bullet) ? 1 : 0]);
            GUI.DrawTexture(new Rect(Screen.width * 0.14f + Screen.height * 0.45f + cornerScale * 84f, Screen.height * 0.45f + cornerScale * 30f, cornerScale * 64f, cornerScale * 64f), Image.bulletRIP[(bulletRIP == 1 || powerUpOffered == PowerUp.Type.bulletRIP) ? 1 : 0]);
            GUI.DrawTexture(new Rect(Screen.width * 0.14f + Screen.height * 0.45f + cornerScale * 158f, Screen.height * 0.45f + cornerScale * 30f, cornerScale * 64f, cornerScale * 64f), Image.armor[(armor == 1 || powerUpOffered == PowerUp.Type.armor) ? 1 : 0]);
            GUI.DrawTexture(new Rect(Screen.width * 0.14f + Screen.height * 0.45f + cornerScale * 232f, Screen.height * 0.45f + cornerScale * 30f, cornerScale * 64f, cornerScale * 64f), Image.speed[(speed == 1 || powerUpOffered == PowerUp.Type.speed) ? 1 : 0]);

            GameStyle.alignment = TextAnchor.UpperLeft;
            GameStyle.fontSize = Screen.width/30;

            if(powerUpOffered == PowerUp.Type.none)
                GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.38f, Screen.width * 0.72f, Screen.height * 0.5f), Message.congratsNone, GameStyle);

            else
                GUI.Label(new Rect(Screen.width * 0.14f + Screen.height * 0.45f, Screen.height * 0.7f, Screen.width * 0.72f - Screen.height * 0.45f, Screen.height * 0.21f), Message.congratsWithPowerUp, GameStyle);

            GameStyle.fontSize = Screen.width/50;
            GameStyle.alignment = TextAnchor.LowerRight;
            // Closes 10 seconds after the window opened, measured in time since level load, or on
            // the button.
            if (Time.timeSinceLevelLoad > congratsStartTime + 10f || GUI.Button(new Rect(Screen.width * 0.67f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.11f), "Close Window", GameStyle))
            {
                powerUpChosen = false;
                buttonPressed = false;
                congratsStartTime = 0f;
                //Save
                if (powerUpOffered == PowerUp.Type.bullet)
                {
                    bullet = 1;
                }
                if (powerUpOffered == PowerUp.Type.bulletRIP)
                {
                    bulletRIP = 1;
                }
                if (powerUpOffered == PowerUp.Type.armor)
                {
                    armor = 1;
                }
                if (powerUpOffered == PowerUp.Type.speed)
                {
                    speed = 1;
                }

                // Storing the day blocks another offer until DayOfYear changes; Save then persists
                // the granted flag.
                PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);

                Save();

                return true;
            }
            return false;

        }
        else
            return true;
    }
    
    public static void Reset()
    {

        bullet = 0;
        bulletRIP = 0;
        armor = 0;
        speed = 0;


        Save();

    }

    public static void NoPowerUp()
    {
        // Works on the in-memory values, so Load must have run for them to match saved data;
        // m_NoPowerUp becomes true only when none is held.
        if (bullet + bulletRIP + armor + speed >= 1)
        {
            Debug.Log("FALSE POWER UPS");
            m_NoPowerUp = false;
        }
        else
        {
            Debug.Log("TRUE POWER UPS");
            m_NoPowerUp = true;
        }
    }

    /// <summary>
    /// Nothing in PowerUp clears this flag, so once called the daily offer can appear for the rest
    /// of the session.
    /// </summary>
    public static void WaitedForPlay()
    {
        m_WaitedForPlay = true;
    }

    public static bool GetNoPowerUp()
    {
        return m_NoPowerUp;
    }

    public static void PlayerDied()
    {
        m_PlayerDied = true;
    }
}
