/*
 * Wraps a byte array in an object, as SavePlayer does before saving.
 */
using UnityEngine;

public class BytesArray
{
    public byte[] bytes;

}
