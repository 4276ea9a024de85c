using System;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
    [Serializable]
    public class GroupObject : NamedGroup
    {
        //-====-====-
        // Operators
        public GroupObject()
        {
        }

        //-====-====
        // Events
        public override MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            // The message goes to each child in order, and the first child that returns a result
            // stops the walk.
            IMessageHandler mh;
            MessageResult result = null;
            NamedObjectList children = Children;
            // Null children are skipped. With no children, or when no child answers, the result is
            // null.
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                mh = children[i];
                if (mh != null)
                {
                    result = mh.OnMessage(code, m);
                    if (result != null)
                        break;
                }
            }
            return result;
        }

        //-====-====
        // Properties
        public override string DefaultName
        {
            get
            {
                return global::A.IH.sGroup;
            }
        }
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Group;
            }
        }
        public override string ObjectTypeName
        {
            get
            {
                return global::A.IH.sGroup;
            }
        }
    }
}
