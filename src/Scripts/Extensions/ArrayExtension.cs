using UnityEngine;

public static class ArrayExtension
{
    public static int FitnessProportionateSelection(this float[] weights)
    {
        float total = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            total += weights[i];
        }

        float value = Random.value * total;
        for (int i = 0; i < weights.Length; i++)
        {
            value -= weights[i];
            if (value < 0f)
            {
                return i;
            }
        }

        return weights.Length - 1;
    }
}
