/*
 * Holds the player's best score, music toggle and ad flag; GameGlobalData serializes it as part of
 * its own JSON.
 */
using UnityEngine;
using GameKit;
using LitJson;
using System.Security.Cryptography;

public class GameData
{
    public int high_score = 0;
    public bool is_music = true;
    public bool ad = true;

    public GameData()
    {
    }

    public bool setHighScore(int score)
    {
        // Only a strictly higher score replaces the best, so a tie returns false and leaves
        // high_score unchanged.
        if (score > high_score)
        {
            high_score = score;
            return true;
        }
        return false;
    }

    public void setMusic()
    {
        is_music = !is_music;
    }

    public void setAds()
    {
        ad = !ad;
    }
}
