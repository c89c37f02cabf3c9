using UnityEngine;

/// <summary>
/// Sits on the player's car and records its gas and brake inputs, one step a frame while the race runs.
/// </summary>
public class VehicleInputManager : MonoBehaviour
{
    public static VehicleInputManager instance;
    RCC_CarControllerV3 rcc;
    InputSaveScript recording = new InputSaveScript();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        rcc = GetComponent<RCC_CarControllerV3>();
    }

    void Update()
    {
        GameManager game = GameManager.instance;
        if (game.isGameStarted && !game.isGameOver && !game.isPause)
        {
            recording.gasInput.Add(rcc.gasInput);
            recording.brakeInput.Add(rcc.brakeInput);
        }
    }

    public InputSaveScript Inputs()
    {
        return recording;
    }
}
