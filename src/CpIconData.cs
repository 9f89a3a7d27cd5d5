/*
 * Serializable icon record with refresh time, priority, game package and an image address starting
 * null.
 */
using UnityEngine;

[System.Serializable]
public class CpIconData
{
    public float iconRefrestTime;
    public int iconPriority;
    public string iconImageAdress = null;
    public string iconGamePackage;

}
