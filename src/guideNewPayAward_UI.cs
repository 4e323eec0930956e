/*
 * Shows the prompt child while GameMgr.guideNewPayAward is 0 and counts down guideShowTime. When
 * the countdown ends, it hides the prompt and tells GameMgr the guide is finished.
 */
using UnityEngine;

public class guideNewPayAward_UI : MonoBehaviour
{
    public GameObject guideNewPayAwardObj;
    public float guideShowTime;
    
    void Start()
    {
        guideNewPayAwardObj = transform.FindChild("prompt").gameObject;
    }

    void Update()
    {
        // Any other value leaves the prompt as it is.
        switch (GameMgr.guideNewPayAward)
        {
            case 0:
                guideNewPayAwardObj.SetActive(true);
                guideShowTime -= Time.deltaTime;
                if (guideShowTime <= 0)
                {
                    guideNewPayAwardObj.SetActive(false);
                    GameMgr.FinishGuideNewPayAward();
                }
                break ;
        }
    }
}
