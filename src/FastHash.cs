/*
 * Builds a 32-byte value from the device identifier and a text, then returns it as Base64. Both
 * strings are turned into raw UTF-16 bytes and read in cycles, each pair is XORed, and the results
 * are folded into the 32 bytes.
 */
using UnityEngine;
using System;

public class FastHash : MonoBehaviour 
{
    private static int hashCount = 32;

    public static string GenerateFastUniqueHash(string text)
    {
        string deviceID = SystemInfo.deviceUniqueIdentifier;

        byte[] deviceByte = GetBytes(deviceID);
        byte[] textByte = GetBytes(text);

        // Example: a 20-char device id gives 40 bytes and 5-char text gives 10. Indexes 0–31 are
        // assigned, 32–39 XOR into slots 0–7, and the text bytes repeat every 10.
        int maxLength = deviceByte.Length > textByte.Length? deviceByte.Length : textByte.Length;

        int deviceStep = 0;
        int textStep = 0;
        int countStep = 0;

        byte[] resByte = new byte[hashCount];

        for (int i = 0; i != maxLength; ++i)
        {
            if (deviceStep >= deviceByte.Length)
            {
                deviceStep = 0;
            }

            if (textStep >= textByte.Length)
            {
                textStep = 0;
            }

            if (countStep >= hashCount)
            {
                countStep = 0;
            }

            // Beyond the first 32 bytes, values are XORed into earlier slots; with under 32 bytes
            // in total, the tail stays zero.
            if (i >= hashCount)
            {
                resByte[countStep] ^= (byte)(deviceByte[deviceStep] ^ textByte[textStep]);

            }
            else
            {
                resByte[countStep] = (byte)(deviceByte[deviceStep] ^ textByte[textStep]);
            }

            deviceStep++;
            textStep++;
            countStep++;
        }

        return Convert.ToBase64String(resByte);
    }

    private static byte[] GetBytes(string str)
    {
        // Each char contributes two bytes in the platform's byte order.
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);

        return bytes;
    }
}
