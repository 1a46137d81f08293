using UnityEngine;

public static class MyPlayerPrefs
{
    // Keeps the array in PlayerPrefs under key, as comma-separated numbers.
    public static void SaveIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}
