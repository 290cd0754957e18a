/*
 * Produces pseudo-random numbers from a per-instance state of 624 unsigned words. It derives from
 * System.Random and implements IRandomSource. Every overridden draw goes through genrand_uint32.
 * That method refills the whole state array once all 624 words have been used, then tempers and
 * returns one word at a time. The integer, byte and floating-point results are all shaped from
 * those 32-bit words.
 */
using System;

/// <summary>
/// 随机数
/// </summary>
public sealed class MersenneTwister : System.Random, IRandomSource
{
    private uint[] mt;
    private int mti;
    /// <summary>
    /// Chosen by the low bit of y during regeneration: 0 leaves the word unchanged, 1 XORs in the
    /// second constant.
    /// </summary>
    private uint[] mag01 = new uint[] { 0x0U, 0x9908B0DFU };

    public MersenneTwister()
    {
        // The seed is the low 32 bits of the current tick count, so instances created within the
        // same tick repeat each other's sequence.
        init_genrand((uint)(DateTime.Now.Ticks & 0xFFFFFFFFL));
    }

    public MersenneTwister(int seed)
    {
        init_genrand((uint)seed);
    }

    /// <param name="s">s</param>
    private void init_genrand(uint s)
    {
        mt = new uint[624];
        mt[0] = s;
        for (int mti = 1; mti < 624; mti++)
        {
            mt[mti] = (uint)(1812433253 * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + mti);
        }
        // The loop's mti is a local, so the field is set here; 624 marks the state as used up,
        // forcing a full regeneration on the first draw.
        this.mti = 624;
    }

    public override int Next()
    {
        // Clearing the top bit keeps the result in 0..int.MaxValue.
        return (int)genrand_uint32() & int.MaxValue;
    }

    public override int Next(int maxValue)
    {
        return Next(0, maxValue);
    }

    public override int Next(int minValue, int maxValue)
    {
        // Example: minValue 5, maxValue 10 and Sample() 0.5 give Floor(0.5 * 5 + 5) = 7; Sample()
        // is below 1, so the result stays below maxValue.
        return (int)Math.Floor(Sample() * (maxValue - minValue) + minValue);
    }

    public override double NextDouble()
    {
        return base.NextDouble();
    }

    /// <param name="bytes">bytes</param>
    public override void NextBytes(byte[] bytes)
    {
        if (bytes == null)
        {
            return;
        }
        int bytesLength = bytes.Length;
        int i = 0;
        // Words needed, rounded up; each word fills four bytes high byte first, so a 6-byte array
        // uses two words, the second giving only its top two bytes, and an empty array draws none.
        int number = ((bytesLength + 3) / 4);
        int offset = 0;
        while (i < number)
        {
            uint x = genrand_uint32();
            bytes[offset++] = (byte)((x & 0xff000000) >> 24);
            if (offset >= bytesLength)
            {
                break;
            }
            bytes[offset++] = (byte)((x & 0x00ff0000) >> 16);
            if (offset >= bytesLength)
            {
                break;
            }
            bytes[offset++] = (byte)((x & 0x0000ff00) >> 8);
            if (offset >= bytesLength)
            {
                break;
            }
            bytes[offset++] = (byte)(x & 0x000000ff);
            if (offset >= bytesLength)
            {
                break;
            }
            ++i;
        }
    }

    protected override double Sample()
    {
        // Dividing by 2^32 maps the word into [0, 1).
        return genrand_uint32() / 4294967296.0;
    }

    private uint genrand_uint32() //unsigned long (a.k.a. unsigned int)
    {
        if (mti >= 624) // generate N words at one time
        {
            int kk = 0;

            // Regeneration runs in three parts so that kk + 397 wraps around: the first 227
            // entries read ahead directly, the rest read kk + 397 - 624, and entry 623 pairs with
            // mt[0].
            for (; kk < 624 - 397; kk++)
            {
                var y = (mt[kk] & 0x80000000) | (mt[kk + 1] & 0x7fffffff);
                mt[kk] = (mt[kk + 397] ^ (y >> 1)) ^ mag01[y & 0x1];
            }
            for (; kk < 623; kk++)
            {
                var y = (mt[kk] & 0x80000000) | (mt[kk + 1] & 0x7fffffff);
                mt[kk] = (mt[kk + 397 - 624] ^ (y >> 1)) ^ mag01[y & 0x1];
            }
            var y2 = (mt[623] & 0x80000000) | (mt[0] & 0x7fffffff);
            mt[623] = (mt[396] ^ (y2 >> 1)) ^ mag01[y2 & 0x1];

            mti = 0;
        }

        var y3 = mt[mti++];
        // Tempering scrambles the outgoing word only; the stored state word is left as it is.
        y3 ^= (y3 >> 11);
        y3 ^= (y3 << 7) & 0x9d2c5680;
        y3 ^= (y3 << 15) & 0xefc60000;
        y3 ^= (y3 >> 18);
        return y3;
    }
}
