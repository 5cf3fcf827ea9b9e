/*
 * Serializable record of one car's unlock state, costs, base fuel and damage stats, and their
 * upgrade levels. The two Final properties scale each base stat by its level.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Car
{
    public string _Name;
    public GameObject _CarBody;
    public Texture2D _CarTexture;
    public bool _IsAvailable;
    public float _DamageResistance;
    public float _FuelCapacity;
    public int _DamageResistanceUpgrade;
    public int _FuelCapacityUpgrade;
    public int _DamageResistanceUpgradeCost;
    public int _FuelUpgradeCost;
    public int _UnlockCost;
    public float FinalDamageResistance
    {
        // The upgrade level acts as a multiplier: resistance 10 at level 3 gives 30, and level 0
        // gives 0.
        get { return _DamageResistance*_DamageResistanceUpgrade; }
    }

    public float FinalFuelCapacityUpgrade
    {
        get { return _FuelCapacity*_FuelCapacityUpgrade; }
    }
    
    public int FuelCapacityUpgrade
    {
        get { return _FuelCapacityUpgrade; }
        set { _FuelCapacityUpgrade = value; }
    }

    public int DamageResistanceUpgrade
    {
        get { return _DamageResistanceUpgrade; }
        set { _DamageResistanceUpgrade = value; }
    }
}
