/*
 * Factory contracts that build from no input, build from one helper value, or build a sequence
 * from one.
 */
using System.Collections.Generic;

namespace MeldaBex.Repository.Data.Factory.Interfaces
{
    public interface IFactory<T>
    {
        T Construct();
    }

    public interface IFactory<T, THelper>
    {
        T Construct(THelper helper);
    }

    public interface IManyFactory<T, THelper>
    {
        IEnumerable<T> Construct(THelper helper);
    }
}
