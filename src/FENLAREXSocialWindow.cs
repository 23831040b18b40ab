using UnityEngine;

/// <summary>
/// Shows and manage functionalities of the window.
/// </summary>
public class FENLAREXSocialWindow : FENLAREXWindow
{
    public RebornButton facebookBtn;

    public RebornButton twitterBtn;

    public RebornButton rededitBtn;

    public RebornButton youtubeBtn;

    public RebornButton instagramBtn;

    public RebornButton webBtn;

    public RebornButton versionHistoryBtn;


    /// <summary>
    /// Each button subscribes on enable and unsubscribes on disable, so re-opening the window never
    /// stacks duplicate handlers.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        facebookBtn.OnClickEvent += OnCickButtonHandler;
        twitterBtn.OnClickEvent += OnCickButtonHandler;
        rededitBtn.OnClickEvent += OnCickButtonHandler;
        youtubeBtn.OnClickEvent += OnCickButtonHandler;
        instagramBtn.OnClickEvent += OnCickButtonHandler;
        webBtn.OnClickEvent += OnCickButtonHandler;
        versionHistoryBtn.OnClickEvent +=OnCickButtonHandler;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        facebookBtn.OnClickEvent -= OnCickButtonHandler;
        twitterBtn.OnClickEvent -= OnCickButtonHandler;
        rededitBtn.OnClickEvent -= OnCickButtonHandler;
        youtubeBtn.OnClickEvent -= OnCickButtonHandler;
        instagramBtn.OnClickEvent -= OnCickButtonHandler;
        webBtn.OnClickEvent -= OnCickButtonHandler;
        versionHistoryBtn.OnClickEvent -= OnCickButtonHandler;
    }

    /// <summary>
    /// Every listed button shares this handler; the URL comes from the FENLAREXSocialWindowButton on the
    /// clicked object, which must exist or this throws.
    /// </summary>
    public void OnCickButtonHandler(GameObject _target)
    {
        Application.OpenURL(_target.GetComponent<FENLAREXSocialWindowButton>().GetUrl());
    }
}
