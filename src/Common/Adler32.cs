/*
 * Computes an Adler-32 checksum over a slice of a byte array, starting from a previous checksum so
 * that data can be checked in pieces. A fresh checksum starts from 1.
 */
using UnityEngine;
namespace Common {
	internal sealed class Adler32 {
		const int BASE = 65521;
		const int NMAX = 5552;

	    internal long _Check(long adler, byte[] buf, int index, int len) {
	        if (buf == null) {
	            return 1L;
	        }

	        // The low half of adler holds the running byte sum s1 and the high half holds the sum
	        // of those sums, s2. For example, starting from 1, the single byte 0x61 gives s1 = 98
	        // and s2 = 98, so the result is 0x00620062.
	        long s1 = adler & 0xffff;
	        long s2 = (adler >> 16) & 0xffff;

	        while (len > 0) {
	            // Bytes are taken in blocks of at most NMAX. Both sums are reduced modulo BASE
	            // once per block, not after every byte.
	            int k = len < NMAX ? len : NMAX;
	            len -= k;
	            while (k >= 16) {
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                s1 += (buf[index++] & 0xff); s2 += s1;
	                k -= 16;
	            }
	            if (k != 0) {
	                do {
	                    s1 += (buf[index++] & 0xff); s2 += s1;
	                } while (--k != 0);
	            }
	            s1 %= BASE;
	            s2 %= BASE;
	        }

	        return (s2 << 16) | s1;
	    }
	}/*CLASS_END*/
}
