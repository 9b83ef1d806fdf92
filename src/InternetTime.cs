using System;
using UnityEngine;
using System.Net;

public class InternetTime : MonoBehaviour
{
    public string timeServer = "http://www.beijing-time.org/time.asp";//授时服务器

    void Start()
    {
        DontDestroyOnLoad(this);//以后就不会被销毁了
        WebRequest wrt = null;
        WebResponse wrp = null;
        try
        {
            wrt = WebRequest.Create(timeServer);
            wrt.Timeout = 1000; //答应您超时时间
            wrp = wrt.GetResponse();
        }
        catch { }
        // A failed or timed-out request leaves wrp null, so the clock falls back to device time.
        // The time since launch is taken off, as Now adds it back.
        startDt = GetInternetTime(wrp == null ? null : wrp.Headers["Date"]).AddSeconds(-Time.realtimeSinceStartup);
        if (wrp != null) wrp.Close();
    }
    //例如 Thu, 15 Dec 2016 10:35:02 GMT
    void FixedUpdate()
    {
        print(Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }
    public DateTime GetInternetTime(string dt)
    {
        DateTime dateTime = DateTime.Now;
        if (string.IsNullOrEmpty(dt))
        {
            return dateTime;
        }
        // "Thu, 15 Dec 2016 10:35:02 GMT" splits to Thu, "", 15, Dec, 2016, 10, 35, 02, GMT; the
        // comma before the space leaves an empty entry at index 1.
        string[] strs = dt.Split(' ', ':', ',');
        int year = 0; int mon = 0; int day = 0; int hour = 0; int min = 0; int sec = 0;
        // Any parse failure, including GetMonth throwing, returns device time.
        try
        {
            year = int.Parse(strs[4]);
            mon = GetMonth(strs[3]);
            day = int.Parse(strs[2]);
            hour = int.Parse(strs[5]);
            min = int.Parse(strs[6]);
            sec = int.Parse(strs[7]);
            dateTime = new DateTime(year, mon, day, hour, min, sec);
            // The header is GMT; adding 8 hours gives China time, so 10:35 becomes 18:35.
            dateTime = dateTime.AddHours(8);
        }
        catch { }
        return dateTime;
    }

    public int GetMonth(string name)
    {
        int result = 0;
        if (string.IsNullOrEmpty(name))
        {
            throw new Exception();
        }
        name = name.Trim().ToLower();
        // Matches when the month name contains the input, so "dec" gives 12; the first match wins.
        if ("january".Contains(name))
        {
            result = 1;
        }
        else if ("february".Contains(name))
        {
            result = 2;
        }
        else if ("march".Contains(name))
        {
            result = 3;
        }
        else if ("april".Contains(name))
        {
            result = 4;
        }
        else if ("may".Contains(name))
        {
            result = 5;
        }
        else if ("june".Contains(name))
        {
            result = 6;
        }
        else if ("july ".Contains(name))
        {
            result = 7;
        }
        else if ("august".Contains(name))
        {
            result = 8;
        }
        else if ("september".Contains(name))
        {
            result = 9;
        }
        else if ("october".Contains(name))
        {
            result = 10;
        }
        else if ("november".Contains(name))
        {
            result = 11;
        }
        else if ("december".Contains(name))
        {
            result = 12;
        }
        else
        {
            throw new Exception();
        }
        return result;
    }

    static DateTime startDt = DateTime.Now;
    public static DateTime Now
    {
        get
        {
            // realtimeSinceStartup keeps counting regardless of Time.timeScale.
            return startDt.AddSeconds(Time.realtimeSinceStartup);
        }
    }
}
