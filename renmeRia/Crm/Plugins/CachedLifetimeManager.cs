/*
 * Unity lifetime manager that keeps the resolved instance in a shared ObjectCache under a random
 * key per manager. Within 15 seconds of storing, resolutions reuse that instance; after expiry,
 * Unity builds a new one. The synchronized base class serializes the get and set calls.
 */
namespace renmeRia.Crm.Plugins
{
    using System;
    using System.Runtime.Caching;

    using Unity.Lifetime;

    public class CachedLifetimeManager : SynchronizedLifetimeManager, ITypeLifetimeManager
    {
        private readonly ObjectCache storage;
        private readonly string key;

        public CachedLifetimeManager(ObjectCache storage)
        {
            this.storage = storage;
            // Each manager gets its own key so several managers sharing one cache never overwrite
            // each other's entry.
            this.key = Guid.NewGuid().ToString();
        }

        public string Key
        {
            get
            {
                return key;
            }
        }

        protected override object SynchronizedGetValue(ILifetimeContainer container)
        {
            // Returning NoValue on a miss or after expiry makes Unity create and then store a
            // fresh instance.
            return storage.Get(key) ?? NoValue;
        }

        protected override void SynchronizedSetValue(object newValue, ILifetimeContainer container)
        {
            // Absolute expiration fixed at store time; reads do not extend it.
            storage.Set(key, newValue, DateTimeOffset.Now.AddSeconds(15));
        }

        /// <summary>
        /// Removal does nothing, so a stored value stays until the cache expires it.
        /// </summary>
        public override void RemoveValue(ILifetimeContainer container = null)
        {
        }

        protected override LifetimeManager OnCreateLifetimeManager()
        {
            // Copies share the same cache but receive a new key.
            return new CachedLifetimeManager(storage);
        }
    }
}
