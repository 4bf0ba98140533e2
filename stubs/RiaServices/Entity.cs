// Small working replacement for the WCF RIA Services client's entities: validation and change
// events, identity keys, and the two sides of an association (EntityRef, EntityCollection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>Marks a member whose original value goes back to the server with a change.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    /// <summary>A client-side entity. It shows no public property of its own.</summary>
    public abstract class Entity : INotifyPropertyChanged
    {
        private readonly HashSet<string> assignedOnce = new HashSet<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The container of the context the entity was loaded into, if any.</summary>
        internal EntityContainer EntityContainer { get; set; }

        public abstract object GetIdentity();

        /// <summary>Called before a data member changes. No original values are kept: nothing submits changes.</summary>
        protected void RaiseDataMemberChanging(string propertyName)
        {
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Throws ValidationException when the value breaks the property's attributes;
        /// Editable(false, AllowInitialValue=true) lets only the first assignment through.</summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            var editable = this.GetType().GetProperty(propertyName).GetCustomAttribute<EditableAttribute>();
            if (editable != null && !editable.AllowEdit && !(editable.AllowInitialValue && this.assignedOnce.Add(propertyName)))
            {
                throw new ValidationException(propertyName + " cannot be edited.");
            }
            Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        }

        /// <summary>The entities of type TEntity in this entity's context; none while it is in none.</summary>
        internal IEnumerable<TEntity> ContextEntities<TEntity>() where TEntity : Entity
        {
            return this.EntityContainer == null ? Enumerable.Empty<TEntity>() : this.EntityContainer.GetEntitySet<TEntity>();
        }
    }

    /// <summary>The identity of an entity with a key of several parts: equal only part by part, in order.</summary>
    public sealed class EntityKey
    {
        private readonly object[] keyValues;

        private EntityKey(object[] keyValues)
        {
            this.keyValues = keyValues;
        }

        public static EntityKey Create(params object[] keyValues)
        {
            return new EntityKey(keyValues);
        }

        public override bool Equals(object obj)
        {
            var other = obj as EntityKey;
            return other != null && this.keyValues.SequenceEqual(other.keyValues);
        }

        public override int GetHashCode()
        {
            return this.keyValues.Aggregate(17, (hash, value) => (hash * 31) + value.GetHashCode());
        }
    }

    /// <summary>The single side of an association: the entity last assigned, else the first entity of
    /// the context that the filter accepts.</summary>
    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private TEntity entity;
        private bool assigned;

        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            this.parent = parent;
            this.filter = entityPredicate;
        }

        public TEntity Entity
        {
            get { return this.assigned ? this.entity : this.parent.ContextEntities<TEntity>().FirstOrDefault(this.filter); }
            set
            {
                this.entity = value;
                this.assigned = true;
            }
        }
    }

    /// <summary>The many side of an association: the entities of the context and those added here
    /// that the filter accepts. Adding and removing go through the attach and detach actions.</summary>
    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity> where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private readonly Action<TEntity> attach;
        private readonly Action<TEntity> detach;
        private readonly List<TEntity> added = new List<TEntity>();

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            this.parent = parent;
            this.filter = entityPredicate;
            this.attach = attachAction;
            this.detach = detachAction;
        }

        /// <summary>Adds an entity not yet here; attach then sets its side and key.</summary>
        public void Add(TEntity entity)
        {
            if (!this.Contains(entity))
            {
                this.added.Add(entity);
                this.attach(entity);
            }
        }

        /// <summary>Removes an entity that is here; detach then clears its side and key.</summary>
        public void Remove(TEntity entity)
        {
            if (this.Contains(entity))
            {
                this.added.Remove(entity);
                this.detach(entity);
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.parent.ContextEntities<TEntity>().Union(this.added).Where(this.filter).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
