/*
 * Drives a loading screen by loading the GamePlay scene asynchronously with activation held back,
 * and stepping a fill image toward the load progress. _Loading tweens the bar for one second, then
 * re-invokes itself half a second later until progress reaches 0.9. At that point it fills the bar
 * over four seconds and then lets the scene activate. Meanwhile, two repeating invokes share an
 * index into imgs1 and tween the fill of the image it points at; both are cancelled when
 * activation is allowed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Loading : MonoBehaviour
{
    public Slider load;
    public Image fillImage;
    public Image[] imgs1;
    AsyncOperation async;
    /// <summary>
    /// Index shared by ChangeCounter and MusicIcons; it wraps to 0 at imgs1.Length, and MusicIcons
    /// reads imgs1[count], so imgs1 needs at least one element.
    /// </summary>
    int count;
    private int count1;
    private int count3;
    private int count4;


    void Start()
    {
        Time.timeScale = 1;

        async = SceneManager.LoadSceneAsync("GamePlay");
        // While activation is disabled, Unity holds progress at 0.9, which is why _Loading treats
        // 0.9 as finished.
        async.allowSceneActivation = false;
        _Loading();
        // The index advances every 0.01 s, while a new fill tween chain starts every 0.005 s.
        InvokeRepeating("ChangeCounter", 0, 0.01f);
        InvokeRepeating("MusicIcons", 0, 0.005f);

        ZalrefenSdk.Instance.ShowNative();
        ZalrefenSdk.Instance.HideBanner();
    }

    private void ChangeCounter()
    {
        count++;
        if (count >= imgs1.Length)
        {
            count = 0;
        }

        print("Count Value: " + count);
    }

    void MusicIcons()
    {
        // Each nested callback reads count when it runs, so later steps can act on a different
        // image than the one this chain began on.
        imgs1[count].DOFillAmount(0.4f, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            imgs1[count].DOFillAmount(1, 0.1f).SetEase(Ease.Linear);
            imgs1[count].DOFillAmount(1, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                imgs1[count].DOFillAmount(2, 0.1f).SetEase(Ease.Linear);
                imgs1[count].DOFillAmount(0.4f, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    imgs1[count].DOFillAmount(0.1f, 0.1f).SetEase(Ease.Linear);
                    imgs1[count].DOFillAmount(0.4f, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        imgs1[count].DOFillAmount(0.3f, 0.1f).SetEase(Ease.Linear);
                        imgs1[count].DOFillAmount(0.8f, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            imgs1[count].DOFillAmount(0.2f, 0.1f).SetEase(Ease.Linear);
                        });
                    });
                });
            });
        });
    }

    public void _Loading()
    {
        // Example: at progress 0.95 the bar fills to 1 over four seconds, then the scene activates
        // and the SDK views are hidden.
        if (async.progress >= 0.9f)
        {
            fillImage.DOFillAmount(1, 4).OnComplete(() =>
            {
                async.allowSceneActivation = true;
                ZalrefenSdk.Instance.HideBanner();
                ZalrefenSdk.Instance.HideNative();
                CancelInvoke("ChangeCounter");
                CancelInvoke("MusicIcons");
            }).WaitForCompletion();
        }
        else
        {
            // Example: at progress 0.45 the bar tweens to 0.45 over one second, and 0.5 s after
            // that _Loading checks progress again.
            fillImage.DOFillAmount(async.progress, 1).OnComplete(() => { Invoke("_Loading", 0.5f); })
                .WaitForCompletion();
        }
    }

    void Update1()
    {
        if (async != null)
        {
            if (async.progress >= 0.9f)
            {
                fillImage.fillAmount = 1;
            }
            else
            {
                fillImage.fillAmount = async.progress;
            }
        }
    }
}
