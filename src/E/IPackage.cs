/*
 * Contract for packets that read from and write to a ByteBuf.
 */
using UnityEngine;

namespace E
{
    public interface IPackage
    {
        void Decode(ByteBuf bb);
        void Encode(ByteBuf bb);
    }
}
