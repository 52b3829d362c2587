/*
 * Fake-finger values embedded by value in FtrFrameParameters and filled by the native library; the
 * shown code reads none of them.
 */
namespace Valid.Futronic.Infrastructure.Models
{
    public struct FtrReplicaParameters
    {
        public int bCalculated;
        public int nCalculatedSum1;
        public int nCalculatedSumFuzzy;
        public int nCalculatedSumEmpty;
        public int nCalculatedSum2;
        public long dblCalculatedTremor;
        public long dblCalculatedValue;
    }
}
