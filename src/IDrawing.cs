/*
 * Shape of a drawing row: its Guid, owning job Guid, optional model Guid, number and change time.
 */
using System;

namespace Dravidor.Cooperative.DalLinq
{
    public interface IDrawing
    {
        Guid Id { get; set; }
        Guid JobId { get; set; }
        Guid? ModelId { get; set; }
        string Number { get; set; }
        DateTime LastChanged { get; set; }
    }
}
