/*
 * Supplies factory delegates that build domain entities from plain values or DTOs, plus one system
 * information entity created when the module is constructed.
 */
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using System.Collections.Generic;
using Presentation.ViewModels;

namespace DI
{
  internal class EntitiesModule
  {
    #region Public Properties

    /// <summary>
    /// These creators are public mutable fields, so callers can replace them.
    /// </summary>
    public System.Func<string, string, string, string, IThirdPartyInfoEntity> CopyrightNoticeEntityCreator =
      (coponentName, legalCopyright, url, version) => new ThirdPartyInfoEntity(coponentName, legalCopyright, url, version);

    public System.Func<string, string, List<IThirdPartyInfoEntity>, string, IApplicationInfoEntity> ApplicationInfoEntityCreator =
      (productName, copyright, thirdPartyComponents, buildNumber) => new ApplicationInfoEntity(productName, copyright, thirdPartyComponents, buildNumber);

    /// <summary>
    /// Wraps each partition DTO in a PartitionEntity in list order. An empty list produces a device
    /// entity with no partitions.
    /// </summary>
    public System.Func<IStorageDeviceDto, IList<IPartitionDto>, IStorageDeviceEntity> StorageDeviceModelCreator =
      (IStorageDeviceDto deviceDto, IList<IPartitionDto> partitonsDto) =>
{
  var partitions = new List<IPartitionEntity>();
  foreach (var partition in partitonsDto)
  {
    partitions.Add(new PartitionEntity(partition));
  }
  return new StorageDeviceEntity(deviceDto, partitions);
};
    public System.Func<List<ISmartEntity>, uint, IDriveSmartsEntity> StorageSmartModelCreator =
      (List<ISmartEntity> smarts, uint deviceNumber) => new DriveSmartsEntity(smarts, deviceNumber);

    public ISystemInformationEntity SystemInfoEntity { get; }

    #endregion
    #region Public Methods
    /// <summary>
    /// The logger must already be registered in InstanceProvider; DependencyInjectionConfig does
    /// this before creating this module.
    /// </summary>
    public EntitiesModule()
    {
      var logger = InstanceProvider<ILogger>.Instance;
      SystemInfoEntity = new SystemInformationEntity();

      logger.Info("SystemInformationEntity created");
    }
    #endregion
  }
}
