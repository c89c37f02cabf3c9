using System;
using System.Collections.Generic;

/// <summary>
/// A recorded run's gas and brake inputs, one entry per step.
/// </summary>
[Serializable]
public class InputSaveScript
{
    public List<float> gasInput = new List<float>();
    public List<float> brakeInput = new List<float>();
}
