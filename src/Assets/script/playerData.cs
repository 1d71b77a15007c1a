/*
 * Holds a player's name and team number for other scripts to read.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public string playerName;
    public int team;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
