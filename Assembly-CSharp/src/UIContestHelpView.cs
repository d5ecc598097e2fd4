using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Help view whose behaviour comes entirely from UIBaseView.
/// </summary>
public class UIContestHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIContestHelpView";
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
