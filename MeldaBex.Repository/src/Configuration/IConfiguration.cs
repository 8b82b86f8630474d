/*
 * Internal contract for an item identified by a string Guid and Name.
 */
using System;

namespace MeldaBex.Repository.Configuration
{
    interface IConfiguration
    {
        string Guid { get; set; }
        string Name { get; set; }
    }
}
