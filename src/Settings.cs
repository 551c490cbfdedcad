/// <summary>
/// Milestone thresholds. Tap and exercise counts must match exactly, while feed counts are
/// compared with &gt;=.
/// </summary>
public class Settings
{
    public const int AkaTapCnt_1 = 5000;
    public const int AkaTapCnt_2 = 15000;
    public const int AkaTapCnt_3 = 30000;
    public const int AkaTapCnt_4 = 40000;
    public const int AkaTapCnt_5 = 50000;
    public const int ExerciseCnt_1 = 20;
    public const int ExerciseCnt_2 = 100;
    public const int ExerciseCnt_3 = 200;
    public const int ExerciseCnt_4 = 360;
    public const int ExerciseCnt_5 = 600;
    public const int EsaTapCnt_1 = 1000;
    public const int EsaTapCnt_2 = 5000;
    public const int EsaTapCnt_3 = 10000;
    public const int EsaTapCnt_4 = 15000;
    public const int EsaTapCnt_5 = 20000;

    /// <summary>
    /// appC product ids of the consumable items: the point packs by price, as BuyPointButtons
    /// spells them, and E120E, the exercise-point refill.
    /// </summary>
    public class STORE_ID
    {
        public const string E120 = "com.chip.akapuri.id_120";
        public const string E360 = "com.chip.akapuri.id_360";
        public const string E600 = "com.chip.akapuri.id_600";
        public const string E1200 = "com.chip.akapuri.id_1200";
        public const string E2400 = "com.chip.akapuri.id_2400";
        public const string E120E = "com.chip.akapuri.id_120e";
    }
}
