/*
 * Holds a notification message with an hour count; PMUtils has no members.
 */
using UnityEngine;

public struct PMLocalNotification
{
    public string message;
    public int hours;

    public PMLocalNotification(string message, int hours)
    {
        this.message = message;
        this.hours = hours;
    }
}
public class PMUtils{}
