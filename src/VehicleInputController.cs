using UnityEngine;

/// <summary>
/// Sits on the ghost car and replays GameManager.inputData into its controller, in the same steps as
/// VehicleInputManager records them.
/// </summary>
public class VehicleInputController : MonoBehaviour
{
    RCC_CarControllerV3 rcc;
    int step;

    // Start is called before the first frame update
    void Start()
    {
        rcc = GetComponent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {
        GameManager game = GameManager.instance;
        InputSaveScript inputs = game.inputData;
        if (game.isGameStarted && !game.isGameOver && !game.isPause && step < inputs.gasInput.Count)
        {
            rcc.gasInput = inputs.gasInput[step];
            rcc.brakeInput = inputs.brakeInput[step];
            step++;
        }
    }
}
