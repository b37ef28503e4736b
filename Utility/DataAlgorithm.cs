namespace Utility
{
    public static class DataAlgorithm
    {
        /// <summary>Two bytes per word, low byte first, in word order.</summary>
        public static byte[] ShortArrayToByteArray(short[] words)
        {
            var bytes = new byte[words.Length * 2];
            for (var i = 0; i < words.Length; i++)
            {
                bytes[2 * i] = (byte)(words[i] & 0xFF);
                bytes[2 * i + 1] = (byte)((words[i] >> 8) & 0xFF);
            }
            return bytes;
        }
    }
}
