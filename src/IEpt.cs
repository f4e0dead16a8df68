/*
 * Gives a number for each stored value, which VertificateUtil sums into its checksum.
 */
using UnityEngine;

public interface IEpt
{
    long GetLong();
}
