// Small working replacement for the WCF RIA Services client: a DomainContext loads a query's rows
// over HTTP through WebDomainClient into the entity sets of its container, one entity for each
// identity; and the application's WebContextBase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>Named by the service contract's End methods; the client reads the rows itself.</summary>
    public sealed class QueryResult<T>
    {
    }

    /// <summary>Named by the service contract's SubmitChanges, which nothing calls.</summary>
    public sealed class ChangeSetEntry
    {
    }

    /// <summary>Named by the service contract's fault contracts.</summary>
    public sealed class DomainServiceFault
    {
    }

    public enum EntitySetOperations
    {
        All,
    }

    /// <summary>A query by name whose rows pass Filter before they enter the context, as if the server had applied it.</summary>
    public class EntityQuery
    {
        internal EntityQuery(string queryName, Type entityType)
        {
            this.QueryName = queryName;
            this.EntityType = entityType;
        }

        internal string QueryName { get; }

        internal Type EntityType { get; }

        internal Func<Entity, bool> Filter { get; set; } = entity => true;
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : Entity
    {
        internal EntityQuery(string queryName)
            : base(queryName, typeof(TEntity))
        {
        }
    }

    /// <summary>The entities of one type in a context, each identity once, in the order they came.</summary>
    public class EntitySet : IEnumerable
    {
        private readonly EntityContainer container;
        private readonly Dictionary<object, Entity> identities = new Dictionary<object, Entity>();

        internal EntitySet(EntityContainer container)
        {
            this.container = container;
        }

        internal List<Entity> Entities { get; } = new List<Entity>();

        /// <summary>Takes a loaded entity in; one already here with the same identity stands for it.</summary>
        internal Entity Attach(Entity entity)
        {
            Entity existing;
            object identity = entity.GetIdentity();
            if (this.identities.TryGetValue(identity, out existing))
            {
                return existing;
            }
            this.identities.Add(identity, entity);
            this.Entities.Add(entity);
            entity.EntityContainer = this.container;
            return entity;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Entities.GetEnumerator();
        }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        internal EntitySet(EntityContainer container)
            : base(container)
        {
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.Entities.Cast<TEntity>().GetEnumerator();
        }
    }

    /// <summary>The entity sets of a context, one for each type.</summary>
    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)this.GetEntitySet(typeof(TEntity));
        }

        internal EntitySet GetEntitySet(Type entityType)
        {
            return this.entitySets[entityType];
        }

        protected void CreateEntitySet<TEntity>(EntitySetOperations supportedOperations) where TEntity : Entity
        {
            this.entitySets[typeof(TEntity)] = new EntitySet<TEntity>(this);
        }
    }

    /// <summary>Fetches the rows of a query from a domain service.</summary>
    public abstract class DomainClient
    {
        internal abstract Task<IEnumerable<Entity>> Query(EntityQuery query);
    }

    /// <summary>Reads GET {service}/{QueryName}, a JSON array of rows. A relative service address is
    /// taken against the site the application was loaded from.</summary>
    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        internal override Task<IEnumerable<Entity>> Query(EntityQuery query)
        {
            Uri service = this.serviceUri.IsAbsoluteUri ? this.serviceUri : new Uri(Application.Current.Host.Source, this.serviceUri);
            return Task.Run(async () => (IEnumerable<Entity>)JsonSerializer.Deserialize(
                await Http.GetStringAsync(service + "/" + query.QueryName), query.EntityType.MakeArrayType()));
        }
    }

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;
        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        protected EntityContainer EntityContainer
        {
            get { return this.entityContainer ?? (this.entityContainer = this.CreateEntityContainer()); }
        }

        /// <summary>Starts loading and returns at once. On the dispatcher, the rows that pass the
        /// query's filter enter the context; completed gets their entities in order, and then a
        /// failed load's error is thrown on.</summary>
        public void Load(EntityQuery query, Action<IList<Entity>> completed = null)
        {
            Task<IEnumerable<Entity>> rows = this.domainClient.Query(query);
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var entities = new List<Entity>();
                try
                {
                    foreach (Entity row in rows.GetAwaiter().GetResult().Where(query.Filter))
                    {
                        entities.Add(this.EntityContainer.GetEntitySet(row.GetType()).Attach(row));
                    }
                }
                finally
                {
                    completed?.Invoke(entities);
                }
            });
        }

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>Validates a method's parameters; the queries here take none.</summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
        }

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName);
        }
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    /// <summary>The application's context, registered as a lifetime object; Current once started.</summary>
    public abstract class WebContextBase : IApplicationService
    {
        public static WebContextBase Current { get; private set; }

        public void StartService()
        {
            Current = this;
        }

        public void StopService()
        {
        }
    }
}

namespace System.ServiceModel.Web
{
    /// <summary>Marks a service operation answered to GET.</summary>
    public sealed class WebGetAttribute : Attribute
    {
    }
}
