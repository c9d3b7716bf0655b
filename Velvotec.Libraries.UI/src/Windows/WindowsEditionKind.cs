namespace Velvotec.Libraries.UI.Windows {
  /// <summary>
  /// Windows releases and editions, grouped as the 9x line, NT-based releases through Server 2003,
  /// and Vista editions; Unknown is 0 and the default.
  /// </summary>
  public enum WindowsEditionKind {
    Unknown,

    Windows95,
    WIndows98,
    Windows98SecondEdition,
    WindowsMe,

    WindowsNT,
    Windows2000DataCenterServer,
    Windows2000AdvancedServer,
    Windows2000Server,
    WindowsXPHomeEdition,
    WIndowsXPProfessional,
    WindowsServer2003Standard,
    WindowsServer2003DataCenterEdition,
    WindowsServer2003EnterpriseEdition,
    WindowsServer2003WebEdition,

    /// <summary>
    /// Values are implicit and sequential, so inserting a member earlier renumbers every entry
    /// after it.
    /// </summary>
    WindowsVistaUnknown,
    WindowsVistaHomeBasicEdition,
    WindowsVistaHomePremiumEdition,
    WindowsVistaBusinessEdition,
    WindowsVistaUltimateEdition,
    WindowsVistaEnterpriseEdition,
  }
}
