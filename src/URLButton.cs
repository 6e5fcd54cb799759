using UnityEngine;


/// <summary>
/// Opens store pages, a publisher search and this app's own details page, both based on
/// Application.identifier.
/// </summary>
public class URLButton : MonoBehaviour
{
    private string bundle;
    private string companyName;

    private void Awake()
    {
        bundle = Application.identifier;
        SetCompanyName();
    }

    /// <summary>
    /// Maps the company part of the bundle id (up to its second dot) to the publisher name used in
    /// the search. If nothing matches, companyName keeps its previous value.
    /// </summary>
    private void SetCompanyName()
    {
        int companyEnd = bundle.IndexOf('.', bundle.IndexOf('.') + 1);
        switch (companyEnd < 0 ? bundle : bundle.Substring(0, companyEnd))
        {
            case "com.evrotro":
                companyName = "Sample+Publisher+A";
                break;
            case "com.sellatia":
                companyName = "Sample+Publisher+B";
                break;
            case "com.zalteza":
                companyName = "Sample+Publisher+C";
                break;
            case "com.renvezo":
                companyName = "Sample+Publisher+D";
                break;
            case "com.bridavan":
                companyName = "Sample+Publisher+E";
                break;
        }
    }

    public void FreeGamesBtn()
    {
        SetCompanyName();
        if (Debug.isDebugBuild)
        {
            Debug.Log(companyName);
        }
        Application.OpenURL("market://search?q=pub:" + companyName);
    }

    public void RateUs()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(bundle);
        }
        Application.OpenURL("market://details?id=" + bundle);
    }
}
