/*
 * Exposes one read-only Type, named for site configuration folders, to implementers.
 */
using System;

namespace Dravidor.Cooperative.DalLinq
{
    public interface IDataContext
    {
        Type SiteConfigurationFolderType { get; }
    }
}
