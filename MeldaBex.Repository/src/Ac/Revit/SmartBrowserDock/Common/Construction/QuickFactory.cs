using MeldaBex.Repository.Data.Factory.Interfaces;
using System;

namespace Ac.Revit.SmartBrowserDock.Common.Construction
{
    public class QuickFactory<T, THeper> : IFactory<T, THeper>
    {
        private Func<THeper, T> _factoryMethod;

        /// <summary>
        /// Quick implementation of Factory.
        /// </summary>
        /// <param name="factoryMethod">The factory method where its argument is <typeparamref name="THeper"/></param>
        public QuickFactory(Func<THeper, T> factoryMethod)
        {
            if (factoryMethod == null)
            {
                throw new ArgumentNullException(nameof(factoryMethod));
            }

            this._factoryMethod = factoryMethod;
        }

        public T Construct(THeper helper)
        {
            // The delegate is non-null here, so the only failure source is whatever the supplied
            // method itself throws.
            return this._factoryMethod.Invoke(helper);
        }
    }
}
