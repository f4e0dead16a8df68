using System;

namespace 졶
{
    /// <summary>
    /// Provides static XOR helpers that use a key from the caller, and instance helpers that use a
    /// random key picked when the instance is created.
    /// </summary>
    public class EptCipher
    {
        private int instanceKey;

        public const float Scale = 1000;

        public const int MaxKey = 10000000;

        public EptCipher()
        {
            this.instanceKey = UnityEngine.Random.Range(1, MaxKey);
        }

        public static long Encrypt(float value, int key)
        {
            // Widens the value to double and XORs its bits with the key; static Decrypt undoes
            // this exactly.
            return BitConverter.DoubleToInt64Bits(value) ^ key;
        }

        public void Encrypt(ref float value)
        {
            // Stores the value as fixed-point thousandths, XORs it with the key and keeps the bits
            // as a float: 2.5 becomes 2500.5, which truncates to 2500.
            value = BitConverter.ToSingle(BitConverter.GetBytes((int)(value * Scale + 0.5f) ^ this.instanceKey), 0);
        }

        public static float Decrypt(long value, int key)
        {
            double num = BitConverter.Int64BitsToDouble(value ^ key);
            return (float)num;
        }

        public float Decrypt(float value)
        {
            // Reads the float's bits as an int, removes the key and divides by Scale, so 2500
            // gives 2.5 and precision is cut to 0.001.
            return (BitConverter.ToInt32(BitConverter.GetBytes(value), 0) ^ this.instanceKey)/ Scale;
        }

        public static void Xor(ref int value, int key)
        {
            value = value ^ key;
        }

        public void Xor(ref int value)
        {
            value = value ^ this.instanceKey;
        }

        public static int Xor(int value, int key)
        {
            return value ^ key;
        }

        public int Xor(int value)
        {
            return value ^ this.instanceKey;
        }
    }

}
