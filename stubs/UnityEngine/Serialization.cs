// Stand-in for Unity's UnityEngine.Serialization: the rename attribute for serialized fields.
namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class FormerlySerializedAs : System.Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
