/// <summary>
/// The saved player: the level being played, XP, the three stats and the player level.
/// </summary>
[System.Serializable]
public class PlayerInfo
{
    public int LevelCurrent;
    public int XP;
    public int PHEALTH;
    public int PENERGY;
    public int PFOOD;
    public int PLEVEL;
}
