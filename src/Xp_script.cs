/*
 * Grows an XP bar's horizontal scale in quarter steps kept in PlayerPrefs: each enable shows the
 * stored scale, saves it plus 0.25, and a second later shows the new value; reaching 1.0 resets
 * the saved scale to zero and adds one to SecondChance.
 */
using UnityEngine;
public enum BannerType
{
    BANNER,
    MEDIUM_RECTANGLE,
    IAB_BANNER,
    LEADERBOARD,
    SMART_BANNER
}

public enum GameAccount
{
    SYNELIO,
    NORBEVIO,
    SYNELIO3D,
    CYTAREN
}
public class XpAdd_Script : MonoBehaviour
{
    public float xScale = 0.25f;

    private void Awake()
    {
    }
    private void OnEnable()
    {
        // A missing key reads as 0, so the first enable starts empty.
        xScale = PlayerPrefs.GetFloat("XpBarScale");
        gameObject.transform.localScale = new Vector3(xScale, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        xScale = xScale + 0.25f;
        PlayerPrefs.SetFloat("XpBarScale", xScale);

        Invoke(nameof(IncreaseXP),1f);
    }

    void IncreaseXP()
    {
        gameObject.transform.localScale = new Vector3(xScale, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        if (xScale >= 1.0f)
        {
            xScale = 0.0f;
            PlayerPrefs.SetInt("SecondChance", PlayerPrefs.GetInt("SecondChance") + 1);
            PlayerPrefs.SetFloat("XpBarScale", xScale);
        }
    }
}
