/*
 * Holds one navigation sample: heading, speed and a time, with a flag for an unknown time.
 * Assigning the time clears that flag; marking it unknown needs the flag set directly.
 */
using System;

public class SimPosTimeData
{
    protected int _heading;
    protected int _speed;
    protected DateTime _time = new DateTime();
    private bool _isTimeUnknown;

    public bool isTimeUnknown
    {
        get
        {
            return _isTimeUnknown;
        }

        set
        {
            _isTimeUnknown = value;
        }
    }

    public int heading
    {
        get { return _heading; }
        set { _heading = value; }
    }

    public int speed
    {
        get { return _speed; }
        set { _speed = value; }
    }

    public DateTime time
    {
        get { return _time; }
        set
        {
            _time = value;
            _isTimeUnknown = false;
        }
    }

    /// <summary>
    /// Returns a fixed string to display in place of a time.
    /// </summary>
    public string getTimeUnknown()
    {
        return "88:88";
    }
}
