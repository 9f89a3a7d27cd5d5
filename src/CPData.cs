/*
 * Serializable plain data record holding a priority, image address, game package, description and
 * close-button wait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class CPData
{
    public int CpPriority;
    public string CpimageAdress= null;
    public string CpGamePackage;
    public string CpDescription;
    public int CloseBtnWait;
}
