using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ByteDance.Union;
public class GM_LoadingUI_st : MonoBehaviour
{
    public Slider sl;
    // Start is called before the first frame update
    void Start()
    {
        // Loads without activating so the bar can fill before the scene switches.
        GameManager_st.Inst.MyLoadScene("Soccer_se", false);
    }

    // Update is called once per frame
    void Update()
    {
        // The bar fills in about 1.5 seconds; activation is released once it is full and a load is
        // still pending.
        float loadingTime = 1.5f;
        sl.value += Time.deltaTime / loadingTime;
        if (sl.value >= 0.999f && GameManager_st.Inst.AsyncScene != null)
            GameManager_st.Inst.AsyncScene.allowSceneActivation = true;
    }
}
