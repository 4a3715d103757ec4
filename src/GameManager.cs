using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public enum GameState
    {
        Game,
        Pause,
        Win,
        Lose
    }

    public GameState gameState;
    public PlayerInfo playerInfo = new PlayerInfo();
    // The on-screen joystick's position: x turns, y moves forward.
    public Vector2 JoyPos;

    public GameObject winScreen;
    public GameObject loseScreen;

    public void LoadPlayerData()
    {
        // A new game is level 1 with nothing else saved.
        playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent", 1);
        playerInfo.XP = PlayerPrefs.GetInt("XP");
        playerInfo.PHEALTH = PlayerPrefs.GetInt("PHEALTH");
        playerInfo.PENERGY = PlayerPrefs.GetInt("PENERGY");
        playerInfo.PFOOD = PlayerPrefs.GetInt("PFOOD");
        playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL");
    }

    public void SavePlayerData()
    {
        PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
        PlayerPrefs.SetInt("XP", playerInfo.XP);
        PlayerPrefs.SetInt("PHEALTH", playerInfo.PHEALTH);
        PlayerPrefs.SetInt("PENERGY", playerInfo.PENERGY);
        PlayerPrefs.SetInt("PFOOD", playerInfo.PFOOD);
        PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
        PlayerPrefs.Save();
    }

    public void ChangeState(string s)
    {
        gameState = (GameState)System.Enum.Parse(typeof(GameState), s);
    }

    public void Win()
    {
        gameState = GameState.Win;
        playerInfo.LevelCurrent += 1;
        winScreen.SetActive(true);
    }

    public void Lose()
    {
        gameState = GameState.Lose;
        loseScreen.SetActive(true);
    }

    /// <summary>
    /// The button of the win and lose screens: saves the player and loads the level scene again,
    /// so the next level, or the same one after a loss, starts from the saved stats.
    /// </summary>
    public void NextLevel()
    {
        SavePlayerData();
        SceneManager.LoadScene("Level");
    }
}
