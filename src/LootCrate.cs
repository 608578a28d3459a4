/*
 * Holds a store item together with a UTC expiry time; timeRemaining turns negative once expired
 * becomes true.
 */
using UnityEngine;
using System;

public class LootCrate
{
    public StoreItem item { get; protected set; }

    public DateTime expirationTime { get; protected set; }

    public bool expired
    {
        get { return DateTime.UtcNow > expirationTime; }
    }

    public TimeSpan timeRemaining
    {
        get { return expirationTime - DateTime.UtcNow; }
    }

    public LootCrate(StoreItem item, DateTime expirationTime)
    {
        this.item = item;
        this.expirationTime = expirationTime;
    }
}
