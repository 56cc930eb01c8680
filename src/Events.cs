/*
 * Lets any code raise a global RateUs event with a null sender and null arguments.
 */
using UnityEngine;
using System;

public static class Events {

    public static event EventHandler RateUs;

    public static void FireRateUs()
    {
        Debug.Log("Opening Rate Task....");
        if (RateUs != null)
            RateUs(null, null);
    }
}
