/*
 * Shape of a model row under a job: Guid keys, category, folder type byte, file name, tags, notes
 * and change time.
 */
using System;

namespace Dravidor.Cooperative.DalLinq
{
    public interface IModel
    {
        Guid Id { get; set; }
        Guid JobId { get; set; }
        string Category { get; set; }
        byte FolderType { get; set; }
        string FileName { get; set; }
        string Tags { get; set; }
        string Notes { get; set; }
        DateTime LastChanged { get; set; }
    }
}
