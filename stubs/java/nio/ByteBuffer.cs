// Stand-in for java.nio.ByteBuffer: a wrapped byte array with a position and a limit.
namespace java.nio
{
    public abstract class ByteBuffer : java.lang.Object
    {
        private readonly byte[] array;

        private readonly int limit;

        private int position;

        private ByteBuffer(byte[] array)
        {
            this.array = array;
            limit = array.Length;
        }

        public static ByteBuffer wrap(byte[] array)
        {
            if (array == null)
            {
                throw new java.lang.NullPointerException();
            }
            return new HeapByteBuffer(array);
        }

        /// <summary>Hands the remaining bytes (array, offset, count) to the consumer and moves the position to the limit.</summary>
        internal void drain(global::System.Action<byte[], int, int> consumer)
        {
            int start = position;
            position = limit;
            consumer(array, start, limit - start);
        }

        private sealed class HeapByteBuffer : ByteBuffer
        {
            internal HeapByteBuffer(byte[] array) : base(array)
            {
            }
        }
    }
}
