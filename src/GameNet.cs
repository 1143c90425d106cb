/*
 * Keeps a single root object alive across scene loads and activates its ad and analytics objects.
 * Any later copy destroys itself first.
 */
using UnityEngine;

public class GameNet : MonoBehaviour
{
    private static GameNet ins;
    public GameAd gameAd;
    public GameAn gameAn;

    void Awake()
    {
        if (null != ins)
        {
            Destroy(gameObject);
            return;
        }
        ins = this;
        DontDestroyOnLoad(gameObject);

        gameAd.gameObject.SetActive(true);
        gameAn.gameObject.SetActive(true);
    }
}
