/*
 * Loads sceneName asynchronously with activation held back and waits until progress reaches 0.9,
 * where such a held load stops. It then sets GAME_PLAY and allows activation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class LoadingScreen : UIScreen {


    public Image loadingBar;
    
    public Text loadingPercentageText;

    public AsyncOperation async;

    public string sceneName;


    IEnumerator Start()
    {
        async = Application.LoadLevelAsync(sceneName);
        async.allowSceneActivation = false;
        while (async.progress < 0.9f) yield return null;
        Debug.Log("Loading complete");
        GameManager.Instance.gameStatus = GAME_STATUS.GAME_PLAY;
        async.allowSceneActivation = true;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GameManager.Instance.gameStatus = GAME_STATUS.GAME_PLAY;
    }

    void Update()
    {
        // Adding 0.1 makes the held 0.9 show as 100 %.
        loadingPercentageText.text = Mathf.RoundToInt((async.progress+0.1f) * 100) + " %";
       
        loadingBar.fillAmount =async.progress+0.1f;
    }





    
}
