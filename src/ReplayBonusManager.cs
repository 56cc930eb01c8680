using UnityEngine;
using System;

public class ReplayBonusManager
{

    public static string[] saveNameFuel = new string[] {"Fuellllf1", "Fuellllf2", "Fuellllf3" };
    public static string saveNameSpecialLevels = "SpecialLevels";
    static string timeToWait;
    public static TimeSpan differenceToShow;
    public static TimeSpan differenceToShowFuel;

    public static void SaveTime (double _minutes, string saveName)
    {
        PlayerPrefs.SetString (saveName, System.DateTime.Now.AddMinutes (_minutes).ToBinary ().ToString ());
        PlayerPrefs.SetInt ("consecutiveDays", consecutiveDays);
        PlayerPrefs.Save ();
    }

    public static void SaveTime (string saveName)
    {
        PlayerPrefs.SetString (saveName.ToString(), System.DateTime.Now.ToBinary ().ToString ());
        PlayerPrefs.Save ();
    }

    static int consecutiveDays = 0;

    public static string GetTimeDifference (string saveName)
    {
        //First time save the time of each level
        if (!PlayerPrefs.HasKey (saveName))
        {
            SaveTime (0, saveName);
            return consecutiveDays.ToString ();
        }
        //Get the current time
        DateTime time = System.DateTime.Now;
        long switchTime = System.Convert.ToInt64 (PlayerPrefs.GetString (saveName));
        DateTime t1 = DateTime.FromBinary (switchTime);
        TimeSpan timeDifference = time.Subtract (t1);

        if (PlayerPrefs.HasKey ("consecutiveDays"))
        {
            consecutiveDays = PlayerPrefs.GetInt ("consecutiveDays");
        }

        if (timeDifference.Days == 1)
        {
            consecutiveDays += 1;
            //Call save method and pass the number we want to add to the current time this way we can calcule the diference and check if we are on time for next login 
            SaveTime (0, saveName);

            return consecutiveDays.ToString ();
        }
        else if (timeDifference.Days > 1)
        {
            consecutiveDays = 0;
            SaveTime (0, saveName);

            return consecutiveDays.ToString ();
        }

        //Sumamos 24 horas del tiempo que fue grabado al actual para obtener el tiempo que transcurrio desde que ganamos el bonus
        t1 = t1.AddHours (24);
        timeDifference = t1.Subtract (time);

        string displayTime = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);

        return displayTime;
    }


    public static int HasTimePassed (int minutes, string saveName)
    {
        if (!PlayerPrefs.HasKey (saveName))
        {
            Debug.Log ("first time");
            SaveTime (0, saveName);
        }
        DateTime time = System.DateTime.Now;
        long switchTime = System.Convert.ToInt64 (PlayerPrefs.GetString (saveName.ToString()));
        DateTime t1 = DateTime.FromBinary (switchTime);
        differenceToShow = time.Subtract (t1);
        if(saveName != saveNameSpecialLevels)
        {
            differenceToShowFuel = differenceToShow;
        }

        int div = (int)differenceToShow.TotalMinutes / minutes;
        double rest = differenceToShow.TotalMinutes % minutes;
        return div; //Retornamos la cantidad de tiempo que ha pasado
    }
}
