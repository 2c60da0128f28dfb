/*
 * A garage item whose type reads "decal", with a folder string.
 */
using System;

[System.Serializable]
public class CarDecal : GarageItem
{
    public string folder;

    public override string type {
        get {
            return "decal";
        }
    }
}
