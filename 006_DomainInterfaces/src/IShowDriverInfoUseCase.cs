/*
 * For each device number, returns the installed driver and a new one as a named pair.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowDriverInfoUseCase
    {
        bool PopulateDriverEntities(out IDictionary<uint, (IDriverEntity Installed, IDriverEntity New)> driverEntities);
    }
}
