/*
 * Four separately named serializable bytes that Reset or Flush clear in place.
 */
namespace CodeStage.AntiCheat.Common
{
    [System.Serializable]
    public struct ACTkByte4
    {
        public byte FirstByte;
        public byte SecondByte;
        public byte ThirdByte;

        public byte FourthByte;
        /// <summary>
        /// Assigning default to this zeroes all four fields in one step.
        /// </summary>
        public void Reset() { this = default(ACTkByte4); }
        public void Flush() { Reset(); }
    }
}
