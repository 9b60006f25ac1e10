/*
 * Holds a date and time as separate integer fields and can be built three ways. From explicit
 * values, it also writes each field to PlayerPrefs under its field name plus the type string. From
 * a type string, it reads those keys back. With no arguments, it takes the current local clock,
 * stores nothing and leaves type null.
 */
using UnityEngine;
using System;

public class TimeMobie
{
    public string type;
    public int year;
    public int month;
    public int date;
    public int hour;
    public int minute;
    public int second;
    public TimeMobie(string type, int y, int mo, int d, int h, int mi, int s)
    {
        this.type = type;
        year = y; month = mo; date = d; hour = h; minute = mi; second = s;

        PlayerPrefs.SetInt("year" + type, y);
        PlayerPrefs.SetInt("month" + type, mo);
        PlayerPrefs.SetInt("date" + type, d);
        PlayerPrefs.SetInt("hour" + type, h);
        PlayerPrefs.SetInt("minute" + type, mi);
        PlayerPrefs.SetInt("second" + type, s);
    }
    public TimeMobie(string type)
    {
        this.type = type;
        // Keys that were never written read as 0.
        year = PlayerPrefs.GetInt("year" + type);
        month = PlayerPrefs.GetInt("month" + type);
        date = PlayerPrefs.GetInt("date" + type);
        hour = PlayerPrefs.GetInt("hour" + type);
        minute = PlayerPrefs.GetInt("minute" + type);
        second = PlayerPrefs.GetInt("second" + type);
    }
    public TimeMobie()
    {
        DateTime now = DateTime.Now;
        year = now.Year;
        month = now.Month;
        date = now.Day;
        hour = now.Hour;
        minute = now.Minute;
        second = now.Second;
    }
}
