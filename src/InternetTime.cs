/*
 * Reads a web server's HTTP Date header once at startup and turns it into a clock that advances
 * with Unity's real time since launch. Start fetches the header, GetInternetTime parses it with
 * GetMonth, and the result becomes the static base startDt shared by every instance. Now adds
 * elapsed seconds to that base, and FixedUpdate prints it each physics step.
 */
using System;
using UnityEngine;
using System.Net;

public class InternetTime : MonoBehaviour
{
    public string timeServer = "http://www.beijing-time.org/time.asp";//授时服务器

    void Start()
    {
        DontDestroyOnLoad(this);//以后就不会被销毁了
        WebRequest request = null;
        WebResponse response = null;
        try
        {
            request = WebRequest.Create(timeServer);
            // The timeout is in milliseconds; GetResponse is synchronous, so Start waits up to
            // about one second before falling back.
            request.Timeout = 1000; //答应您超时时间
            response = request.GetResponse();
        }
        catch { }
        // A failed or timed-out request leaves response null, so the clock falls back to device time.
        // The time since launch is taken off, as Now adds it back.
        startDt = GetInternetTime(response == null ? null : response.Headers["Date"]).AddSeconds(-Time.realtimeSinceStartup);
        if (response != null) response.Close();
    }
    //例如 Thu, 15 Dec 2016 10:35:02 GMT
    void FixedUpdate()
    {
        print(Now.ToString("yyyy-MM-dd HH:mm:ss"));
    }
    public DateTime GetInternetTime(string dateHeader)
    {
        // Device time is returned for a missing header and for any parse failure, since the catch
        // swallows errors.
        DateTime dateTime = DateTime.Now;
        if (string.IsNullOrEmpty(dateHeader))
        {
            return dateTime;
        }
        // The comma plus space leaves an empty entry at index 1, so day, month and year sit at 2
        // to 4 and hour, minute and second at 5 to 7.
        string[] parts = dateHeader.Split(' ', ':', ',');
        int year = 0; int mon = 0; int day = 0; int hour = 0; int min = 0; int sec = 0;
        try
        {
            year = int.Parse(parts[4]);
            mon = GetMonth(parts[3]);
            day = int.Parse(parts[2]);
            hour = int.Parse(parts[5]);
            min = int.Parse(parts[6]);
            sec = int.Parse(parts[7]);
            dateTime = new DateTime(year, mon, day, hour, min, sec);
            // Shifts the parsed GMT value eight hours ahead.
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
        // Abbreviations match as substrings of full names, so "Dec" becomes "dec" and matches
        // december, giving 12.
        name = name.Trim().ToLower();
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

    /// <summary>
    /// Until Start replaces it, Now counts from device time at class initialization.
    /// </summary>
    static DateTime startDt = DateTime.Now;
    public static DateTime Now
    {
        get
        {
            return startDt.AddSeconds(Time.realtimeSinceStartup);
        }
    }
}
