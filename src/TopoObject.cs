/*
 * Binary serialization carries the name and modified flag, but the parent link and the UI event
 * subscribers are NonSerialized. A clone therefore starts detached and without listeners, and it
 * must be given a parent before its changes reach anyone.
 */
using System;
using System.Xml.Serialization;
using UpControlLib;

namespace UPTX
{
    /// <summary>
    /// Basis aller Objekte des Editors: Name, Eltern-Objekt und Änderungsstatus.
    /// Eine Änderung wird über die Eltern-Kette gemeldet (NotifySubChange).
    /// </summary>
    [Serializable]
    public abstract class TopoObject
    {
        private string _name;
        [NonSerialized]
        private TopoObject _parentObject;
        /// <summary>
        /// Serialized with the object, so a clone keeps the modified state of its source.
        /// </summary>
        protected bool _modified;
        [NonSerialized]
        private NotifyUIEventHandler _notifyUpdateUI;

        [XmlIgnore]
        public virtual string Name { get { return _name; } set { _name = value; } }

        [XmlIgnore]
        public TopoObject ParentObject { get { return _parentObject; } set { _parentObject = value; } }

        [XmlIgnore]
        public bool Modified { get { return _modified; } }

        /// <summary>
        /// Resolved anew on every access; it is null when no global handler factory has been set.
        /// </summary>
        protected Msg _msg { get { return UpStuff.GetGlobalMessageHandler?.Invoke(); } }

        public virtual void SetModified()
        {
            _modified = true;
            // The parent's NotifySubChange is called, not this object's own, so both sender and
            // changed object are this object as the change moves upward.
            if (ParentObject != null) ParentObject.NotifySubChange(this, this);
        }

        public virtual void ResetModified()
        {
            // Clears only this object's flag; parents are not notified and children are left as
            // they are.
            _modified = false;
        }

        public virtual void SetParents()
        {
        }

        public virtual bool IsSubModified()
        {
            return false;
        }

        /// <summary>Tiefe Kopie über den Binärstream; die Kopie hat kein Eltern-Objekt.</summary>
        public object Clone()
        {
            using (var stream = UpSerial.ToBinaryStream(this))
            {
                return UpSerial.FromBinaryStream(stream);
            }
        }

        public virtual void NotifySubChange(TopoObject sender, TopoObject obj)
        {
            // The default just forwards both arguments unchanged, and an object without a parent
            // ends the chain.
            if (ParentObject != null) ParentObject.NotifySubChange(sender, obj);
        }

        public event NotifyUIEventHandler NotifyUpdateUI
        {
            add { _notifyUpdateUI += value; }
            remove { _notifyUpdateUI -= value; }
        }

        protected virtual void OnNotifyUpdateUI(UpdateUIEventArgs e)
        {
            // Does nothing when there are no subscribers.
            _notifyUpdateUI?.Invoke(this, e);
        }
    }

    public class UpdateUIEventArgs : EventArgs
    {
        public UpdateUIEventArgs(TopoObject changedObj)
        {
            ChangedObj = changedObj;
        }

        public TopoObject ChangedObj { get; }
    }

    public delegate void NotifyUIEventHandler(object sender, UpdateUIEventArgs e);
}
