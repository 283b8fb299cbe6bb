// The keys of the saved PlayerPrefs.
public static class AppConstants
{

    public const string SCORES = "Scores";
    public const string TOTAL_STARS = "TotalStars";
    public const string LEVEL = "Level";
    public const string IS_LOCKED_GUN = "IsLockedGun"; // + the gun's number; true once the gun is bought

}
