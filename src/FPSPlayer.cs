using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public static FPSPlayer instance;

    public float hitPoints = 100; // Player's health; each enemy strike takes 20 of it.
    public GameObject painFadeObj; // Pain overlay shown when a strike lands.

    private void Awake()
    {
        instance = this;
    }
}
