using UnityEngine;

public class FBUserItem : MonoBehaviour
{
    /// <summary>
    /// The user avatar
    /// </summary>
    public UITexture userAvartar;
    /// <summary>
    /// The user name
    /// </summary>
    public UILabel userName;
    /// <summary>
    /// Check box 
    /// </summary>
    public UIToggle checkToggle;

    public string userId;

    public void SetAdapter(string userId, string userName, string userAvartarUrl, int index)
    {
        this.userId = userId;
        // This sets only the starting tick state; ForceSellect changes it later.
        this.checkToggle.startsActive = false;
        this.userName.text = userName;
        // The download runs as a coroutine on this row, so it stops if the row is deactivated or
        // destroyed.
        StartCoroutine(BPNetworkUtils.DownloadImage(userAvartar, userAvartarUrl));
    }

    public void ForceSellect(bool marked)
    {
        checkToggle.value = marked;
    }
}
