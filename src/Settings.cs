/*
 * Holds one shared Settings object that decides whether lava is on. The value comes from the
 * custom config when UseCustomConfig is set and from PlayerPrefs otherwise. It also registers an
 * HApi developer action that flips the value and saves it.
 */
using CalsaLio;
using CalsaLio.API;
using UnityEngine;

public class Settings : MonoBehaviour
{
    public bool UseCustomConfig = true;
    [Header("Remote config")] 
    public SuperSlimeCustomConfig SuperSlimeCustomConfig;

    [Header("Gameplay")]
    public bool UseLava = true;
    public bool CountPerfectShots = false;

    string lavaToggleDevActionName = "Toggle lava";

    public static Settings Instance;

    void Awake()
    {
        //Destroy duplicates
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        Init();
    }

    void Init()
    {
        LoadLavaSettings();

        UpdateCustomDevActionLava();
    }

    void LoadLavaSettings()
    {
        if (UseCustomConfig)
        {
            UseLava = SuperSlimeCustomConfig.LavaEnabled;
            return;
        }

        // On first run the key is stored as 1 and UseLava keeps its inspector value.
        if (!PlayerPrefs.HasKey("LavaEnabled"))
        {
            PlayerPrefs.SetInt("LavaEnabled", 1);
        }
        else
        {
            UseLava = PlayerPrefs.GetInt("LavaEnabled") == 1;
        }
    }

    void ToggleLava()
    {
        UseLava = !UseLava;
        PlayerPrefs.SetInt("LavaEnabled",UseLava ? 1 : 0);
        UpdateCustomDevActionLava();
    }

    void UpdateCustomDevActionLava()
    {
        // The old action is removed by its stored name before the name is rebuilt with the current
        // state, so only one lava toggle stays registered.
        HApi.Development.RemoveCustomDevAction(lavaToggleDevActionName);
        lavaToggleDevActionName = "Toggle lava (current: " + UseLava + ")";
        HApi.Development.AddCustomDevAction(lavaToggleDevActionName,ToggleLava);
    }
}
