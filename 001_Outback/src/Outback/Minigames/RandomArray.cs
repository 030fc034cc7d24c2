/*
 * Builds a random bool array in which each entry is a coin flip, and on a second coin flip a third
 * equal value in a row is inverted, so runs of three are broken about half the time.
 */
using UnityEngine;

namespace Outback.Minigames
{
    public static class RandomArray
    {
        public static bool[] GetRandomArray(int length)
        {
            int[] array = new int[length];
            for (int i = 0; i < length; i++)
            {
                array[i] = Random.Range(0, 2);
            }

            bool[] result = new bool[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = (array[i] == 0) ? false : true;

                if (Random.Range(0, 2) == 0)
                {
                    if (i > 1 && result[i - 2] == result[i - 1] && result[i-1] == result[i])
                        result[i] = !result[i];
                }
            }
            return result;
        }
    }

}
