/*
 * Stores the _Cars list in PlayerPrefs under "CarsData" as a JSON array with one object per car,
 * every stat, cost and availability flag kept as text. Init has to run before the cars are read.
 * With nothing saved, it writes the inspector values; otherwise it overwrites each car's fields
 * from the saved entry at the same index. UpdateDataInSystem writes the whole array again after
 * changes. Name, body and texture are not saved.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CJSON;

[System.Serializable]
public class CarManager
{
    public List<Car> _Cars;

    /// <summary>
    /// Holds the last array that was built or loaded; it is replaced on every save.
    /// </summary>
    private JSONObject mCarsData;
    
    private string tStr = string.Empty;
    
    public void Init()
    {
        if (PlayerPrefs.GetString("CarsData") == string.Empty)
        {
            
            mCarsData = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = 0; i < _Cars.Count; i++)
            {
                JSONObject tempJSONData = new JSONObject(JSONObject.Type.OBJECT);
                
                // Appending string.Empty converts each value to text: true becomes "True" and an
                // upgrade level of 3 becomes "3". Init parses these back on later runs.
                tempJSONData.AddField("_IsAvailable", _Cars[i]._IsAvailable + string.Empty);
                tempJSONData.AddField("_FuelCapacity", _Cars[i]._FuelCapacity + string.Empty);
                tempJSONData.AddField("_FuelCapacityUpgrade", _Cars[i]._FuelCapacityUpgrade + string.Empty);
                tempJSONData.AddField("_DamageResistance", _Cars[i]._DamageResistance + string.Empty);
                tempJSONData.AddField("_DamageResistanceUpgrade", _Cars[i]._DamageResistanceUpgrade + string.Empty);
                tempJSONData.AddField("_FuelUpgradeCost", _Cars[i]._FuelUpgradeCost + string.Empty);
                tempJSONData.AddField("_DamageResistanceUpgradeCost", _Cars[i]._DamageResistanceUpgradeCost + string.Empty);
                tempJSONData.AddField("_UnlockCost", _Cars[i]._UnlockCost + string.Empty);
                // Array position is the only link between an entry and a car, so inserting into or
                // reordering _Cars changes which saved entry each car receives.
                mCarsData.list.Add(tempJSONData);
            }
            
            PlayerPrefs.SetString("CarsData", mCarsData.print());
        }
        else
        {
            mCarsData = new JSONObject(PlayerPrefs.GetString("CarsData"));
            // The saved array must hold at least _Cars.Count entries, because entries are read by
            // the same index as the cars.
            for (int i = 0; i < _Cars.Count; i++)
            {
                // bool.Parse, float.Parse and int.Parse throw on text they cannot read. That stops
                // the load partway, leaving the earlier cars already updated.
                tStr = mCarsData.list[i].GetField("_IsAvailable").ToString();
                _Cars[i]._IsAvailable = bool.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_FuelCapacity").ToString();
                _Cars[i]._FuelCapacity = float.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_FuelCapacityUpgrade").ToString();
                _Cars[i]._FuelCapacityUpgrade = int.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_DamageResistance").ToString();
                _Cars[i]._DamageResistance = float.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_DamageResistanceUpgrade").ToString();
                _Cars[i]._DamageResistanceUpgrade = int.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_DamageResistanceUpgradeCost").ToString();
                _Cars[i]._DamageResistanceUpgradeCost = int.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_FuelUpgradeCost").ToString();
                _Cars[i]._FuelUpgradeCost = int.Parse(tStr);
                
                tStr = mCarsData.list[i].GetField("_UnlockCost").ToString();
                _Cars[i]._UnlockCost = int.Parse(tStr);
            }
        }
    }

    public void UpdateDataInSystem()
    {
        // Uses the same field names as Init's first-run branch; the two must stay in step for Init
        // to read the save back.
        mCarsData = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < _Cars.Count; i++)
        {
            JSONObject tempJSONData = new JSONObject(JSONObject.Type.OBJECT);
            
            tempJSONData.AddField("_IsAvailable", _Cars[i]._IsAvailable + string.Empty);
            tempJSONData.AddField("_FuelCapacity", _Cars[i]._FuelCapacity + string.Empty);
            tempJSONData.AddField("_FuelCapacityUpgrade", _Cars[i]._FuelCapacityUpgrade + string.Empty);
            tempJSONData.AddField("_DamageResistance", _Cars[i]._DamageResistance + string.Empty);
            tempJSONData.AddField("_DamageResistanceUpgrade", _Cars[i]._DamageResistanceUpgrade + string.Empty);
            tempJSONData.AddField("_FuelUpgradeCost", _Cars[i]._FuelUpgradeCost + string.Empty);
            tempJSONData.AddField("_DamageResistanceUpgradeCost", _Cars[i]._DamageResistanceUpgradeCost + string.Empty);
            tempJSONData.AddField("_UnlockCost", _Cars[i]._UnlockCost + string.Empty);
            mCarsData.list.Add(tempJSONData);
        }
            
        // Replaces the whole stored string, so every car is rewritten even when only one changed.
        PlayerPrefs.SetString("CarsData", mCarsData.print());
    }
}
