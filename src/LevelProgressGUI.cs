/*
 * Shows the child LevelProgressMap on the first touch, and on game over hides it when the flag is
 * true or shows it when it is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelProgressGUI : MonoBehaviour
{
    LevelProgressMap levelProgressMap;


    // Use this for initialization
    void Start()
    {
        GameController.Instance.OnGameOver += DisableOnGameOver;
        levelProgressMap = gameObject.GetComponentInChildren<LevelProgressMap>(true);

        TouchController.Instance.Input.OnFirstTouch += ShowProgressBar;
    }

    void DisableOnGameOver(bool state)
    {
        gameObject.GetComponentInChildren<LevelProgressMap>(true).gameObject.SetActive(!state);
    }

    void ShowProgressBar()
    {
        levelProgressMap.gameObject.SetActive(true);
    } 
}
