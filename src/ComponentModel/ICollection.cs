/*
 * Extends the standard generic collection contract with adding several items in one call.
 */
using System.Collections.Generic;
namespace TorteDex.ComponentModel
{
    public interface ICollection<T> : System.Collections.Generic.ICollection<T>
    {
        void AddRange(IEnumerable<T> items);
    }
}
