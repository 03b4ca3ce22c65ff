/*
 * Serializable container holding an array of key and value localization entries.
 */
using UnityEngine;

[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}
