/*
 * Serializable record holding an image address, game package, priority and refresh time.
 */
using UnityEngine;

[System.Serializable]
public class CpBanData
{
    public string BanImageAdress;
    public string BanGamePackage;
    public int BanPriority;
    public float BanRefrestTime;
}
