/*
 * Eight separately named serializable bytes that Reset or Flush clear in place.
 */
namespace CodeStage.AntiCheat.Common
{
    [System.Serializable]
    public struct ACTkByte8
    {
        public byte FirstByte;
        public byte SecondByte;
        public byte ThirdByte;

        public byte FourthByte;
        public byte FifthByte;
        public byte SixthByte;
        public byte SeventhByte;

        public byte EighthByte;
        /// <summary>
        /// Assigning default to this zeroes every field at once, including any field added later;
        /// Flush only calls this.
        /// </summary>
        public void Reset() { this = default(ACTkByte8); }
        public void Flush() { Reset(); }
    }
}
