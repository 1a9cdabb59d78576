using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    // The level is lost: the game stops until a level starts again.
    public void levelfail()
    {
        Time.timeScale = 0;
    }
}
