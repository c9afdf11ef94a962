using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIScreenShotDlg : MonoBehaviour {

    public Image texture;
    public GameObject chiled;
    public bool isOpen {
        get {
            return chiled.activeSelf;
        }
    }

    public Button btnFacebook;
    public Button btnClose;

    /// <summary>
    /// Owned capture texture and its sprite; destroyed before each new capture and on close so
    /// only one stays alive.
    /// </summary>
    Texture2D tex;

    float m_time;

    /// <summary>
    /// The panel is hidden before capturing, so the viewer itself is not in the screenshot.
    /// </summary>
    public void Open() {
        chiled.SetActive(false);
        if (null != tex) {
            Destroy(texture.sprite);
            Destroy(tex);
        }
        StartCoroutine(PostScreenshot());
    }

    public void Close() {
        if (null != tex) {
            Destroy(texture.sprite);
            Destroy(tex);
        }
        chiled.SetActive(false);
    }

    /// <summary>
    /// Shares the capture on facebook, when the gallery permission is granted.
    /// </summary>
    void OnClick_Facebook() {
        if (null == tex || PermisstionsMgr.Instance.CheckPermission() == false) {
            return;
        }
        AndroidSocialGate.StartShareIntent(string.Empty, Define.review_url, tex, "facebook.katana");
    }

    void Awake() {
        if (null != btnFacebook) {
            btnFacebook.onClick.AddListener(OnClick_Facebook);
        }
        if (null != btnClose) {
            btnClose.onClick.AddListener(Close);
        }
        chiled.SetActive(false);
    }

    IEnumerator PostScreenshot() {
        // ReadPixels must run after rendering finishes or it reads an incomplete frame.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Read screen contents into the texture
        Rect _rect = new Rect(0, 0, width, height);
        tex.ReadPixels(_rect, 0, 0);
        tex.Apply();

        chiled.SetActive(true);
        // The sprite covers the full screen size with its pivot at the bottom-left corner.
        this.texture.sprite = Sprite.Create(tex, _rect, Vector2.zero);
    }
}
