/*
 * Checks MersenneTwister against the known seed-5489 output and the ranges of Next(min, max) and
 * NextDouble.
 */
using Xunit;

public class MersenneTwisterTests
{
    [Fact]
    public void SeededSequenceAndRanges()
    {
        // The first MT19937 output for seed 5489 is 3499211612 (0xD091BB5C).
        Assert.Equal(1351727964, new MersenneTwister(5489).Next());
        // Next gave that output minus 2^31, its top bit cleared; NextBytes writes all 32 bits,
        // high byte first.
        byte[] bytes = new byte[6];
        new MersenneTwister(5489).NextBytes(bytes);
        Assert.Equal(new byte[] { 0xD0, 0x91, 0xBB, 0x5C }, bytes[..4]);

        MersenneTwister random = new MersenneTwister(42);
        for (int i = 0; i < 1000; i++)
        {
            // The upper bound is exclusive: only 3 to 6 may come back.
            int value = random.Next(3, 7);
            Assert.InRange(value, 3, 6);
            double sample = random.NextDouble();
            Assert.True(sample >= 0 && sample < 1);
        }
    }
}
