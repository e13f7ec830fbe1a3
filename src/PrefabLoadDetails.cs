/*
 * Holds a prefab to load and its development-only flag; the factory returns one with flag false.
 */
using UnityEngine;
using System;

[Serializable]
public class PrefabLoadDetails
{
    public GameObject PrefabToLoad;
    public bool IsDevelopmentOnly;

    public static PrefabLoadDetails CreateDefaultPrefabLoadDetails()
    {
        PrefabLoadDetails details = new PrefabLoadDetails();
        details.IsDevelopmentOnly = false;
        return details;
    }
}
