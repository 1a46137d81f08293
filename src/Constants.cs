using UnityEngine;

/// <summary>
/// Static state the scripts share across scene loads.
/// </summary>
public static class Constants
{
    // This game's package, the one AdsManager posts to the cross-promotion server.
    public static string PakageName = "com.example.extreme.driving.adventure";
    public static string CrossPromotionGameUrl;
    public static Sprite MenuAdsSprite;
    public static Sprite SubmenuSprite;
    public static Sprite QuitAdsSprite;

    // 1-based, as CarSelection and GameManager's "Cars/Car" path use it.
    public static int CurrentCar = 1;
    public static int scenetoload;

    public static bool isParkingComplete;
    public static bool isGameOver;
    public static bool isGamePause;
    public static bool isCameraAnimation;
    public static float steeringInput;
    public static float reverseInput;
    public static float brakeInput;
    public static float gearInput;
    public static float accelInput;
    public static float GameStartTime;
    public static int[] healthStatus;
    // 0 when the fuel ran out, 1 after a crash.
    public static int gameOverReason;
    public static int totalParkings;

    // One entry per level, 15 levels.
    public static float[] timePerLevel = new float[15];
    public static int[] starsPerLevel = new int[15];
}
