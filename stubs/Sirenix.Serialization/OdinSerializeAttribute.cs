// Stand-in for Odin Serializer's OdinSerialize attribute: marks a member for Odin serialization.
using System;

namespace Sirenix.Serialization
{
    public class OdinSerializeAttribute : Attribute
    {
    }
}
