/*
 * Holds a list of child named objects under an abstract named object and answers its queries by
 * walking that list. Name checks, usage checks, acceptance tests and child counts all read the one
 * list, which is also exposed directly through Children. Setting SystemObject to another group
 * swaps the two groups' lists and re-parents every child on both sides. Disposal releases the list
 * only when the base disposal succeeds.
 */
using System;

using System.Xml.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

#pragma warning disable 0809, 1591

namespace CydaRo.Client.Objects
{
    [Serializable]
    public abstract class NamedGroup : NamedObject
    {
        /// <summary>
        /// The owned child list. Its identity is not fixed: the SystemObject setter exchanges it
        /// with a linked group's list, and disposal sets it to null.
        /// </summary>
        private NamedObjectList m_objectList = new NamedObjectList();

        //========================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        //========================================================
        public NamedGroup()
        {
        }

        //========================================================
        /// <summary>
        /// Disposes the contained objects.
        /// </summary>
        //========================================================
        protected override bool PerformDisposeOperation()
        {
            // Children are disposed only when the base disposal reports success, so a failed base
            // disposal leaves the list intact.
            bool bRet = base.PerformDisposeOperation();

            if (bRet && (m_objectList != null))
            {
                m_objectList.Dispose();
                // Clearing the reference makes a second dispose skip the list.
                m_objectList = null;
            }

            return bRet;
        }

        public override void Clear()
        {
            base.Clear();
        }

        //========================================================
        /// <summary>
        /// Copies the source object to this object.
        /// </summary>
        /// <param name="o">Object to copy.</param>
        //========================================================
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            base.Copy(o, bSet, bTotal);
        }

        /// <summary>
        /// Rejects a null or empty name first. Only direct children are searched, unlike GetObject,
        /// which searches nested groups. A match that is the object being named is allowed, so
        /// giving an object its current name again passes.
        /// </summary>
        public void CheckName(NamedObject namedObject, string sName)
        {
            if (string.IsNullOrEmpty(sName))
                throw new PSSDKException(PSSDKExceptionCode.InvalidString);

            NamedObject no = m_objectList.Find(ObjectType.Named, sName);
            if ((no != null) && (no != namedObject))
            {
                throw new PSSDKException(PSSDKExceptionCode.NameNotUnique, sName);
            }
        }

        //========================================================
        /// <summary>
        /// Returns true, if the object is used by one of the
        /// child objects.
        /// </summary>
        /// <param name="o">Object to look for.</param>
        /// <param name="bActiveOnly">If true, the children are not searched.</param>
        /// <returns>true or <c>false</c>.</returns>
        //========================================================
        public override bool IsObjectUsed(object o, bool bActiveOnly)
        {
            // With bActiveOnly true the method returns false without any search. Otherwise it
            // returns true as soon as one child reports using o, recursing through child groups
            // via their own overrides. The group itself is never compared with o.
            if (bActiveOnly == false)
            {
                int count = m_objectList.Count;
                for (int n = 0; n < count; n++)
                {
                    NamedObject child = m_objectList[n];

                    if (child.IsObjectUsed(o, bActiveOnly))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public INamedObject GetObject(ObjectType objectType, string sName)
        {
            return m_objectList.FindNested(objectType, sName);
        }

        /// <summary>
        /// Searches depth-first. A child of the requested type qualifies if no styles are given or
        /// its InstanceStyle is allowed, and if no usedObject is given or a full (non-active-only)
        /// search shows the child does not use it.
        /// </summary>
        public override bool CanAccept(ObjectType objectType, object usedObject, TypeStyles styles)
        {
            foreach (NamedObject o in m_objectList)
            {
                if (o.ObjectType == objectType)
                {
                    if ((styles == null) || styles.IsStyleAllowed(o.InstanceStyle))
                    {
                        if ( (usedObject == null) || (o.IsObjectUsed(usedObject, false) == false))
                        {
                            return true;
                        }
                    }
                }

                // Subgroups are searched whether or not their own type matched, so a match can
                // come from any depth.
                if (o.Group && 
                    o.CanAccept(objectType, usedObject, styles))
                {
                    return true;
                }
            }

            return false;
        }

        //========================================================
        /// <summary>
        /// Returns the child objects.
        /// </summary>
        //========================================================
        public override NamedObjectList Children
        {
            get
            {
                return m_objectList;
            }
        }

        public override bool Group
        {
            get { return true; }
        }

        //========================================================
        /// <summary>
        /// Returns the number of child objects.
        /// </summary>
        //========================================================
        public override int ChildCount
        {
            get { return m_objectList.Count; }
        }

        //========================================================
        /// <summary>
        /// Sets and returns a linked object instance.
        /// </summary>
        //========================================================
        [XmlIgnore]
        public override NamedObject SystemObject
        {
            get
            {
                return base.SystemObject;
            }

            set
            {
                // The partner is the new value if it is a group, otherwise the currently linked
                // group. For example, setting A swaps this group's list with A's, and setting null
                // afterwards finds A again and swaps the lists back before the base link is
                // cleared.
                NamedGroup thatObject = value as NamedGroup;
                if (thatObject == null)
                {
                    thatObject = SystemObject as NamedGroup;
                }

                // When neither side is a group, no lists move and only the base link is set.
                if (thatObject != null)
                {
                    NamedObjectList oldObjectList = this.m_objectList;

                    this.m_objectList = thatObject.m_objectList;
                    thatObject.m_objectList = oldObjectList;

                    {
                        // After the swap each list's children must point to the group that now
                        // holds the list.
                        if (this.m_objectList != null)
                        {
                            int nCount = this.m_objectList.Count;
                            for (int nObject = 0; nObject < nCount; nObject++)
                            {
                                NamedObject child = this.m_objectList[nObject]; ;
                                child.Parent = this;
                            }
                        }

                        if (oldObjectList != null)
                        {
                            int nCount = oldObjectList.Count;
                            for (int nObject = 0; nObject < nCount; nObject++)
                            {
                                NamedObject child = oldObjectList[nObject]; ;
                                child.Parent = thatObject;
                            }
                        }
                    }
                }

                base.SystemObject = value;
            }
        }

        /// <summary>
        /// Adds the direct count to each child's own total, recursively. For example, two children,
        /// one a group holding three children whose own totals are 0, give 2 + 3 = 5.
        /// </summary>
        public override int TotalChildCount
        {
            get
            {
                int count = m_objectList.Count;
                int total = count;

                for (int n = 0; n < count; n++)
                {
                    NamedObject child = m_objectList[n];
                    total += child.TotalChildCount;
                }

                return total;
            }
        }
    }
}
