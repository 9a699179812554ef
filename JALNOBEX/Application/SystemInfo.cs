/*
 * Holds a system's Name, DBVersion, SystemVersion, identifiers and LastUpdateTime, and records its
 * load time in both UTC and local time when constructed. The == operator compares four of those
 * values, while ToString and DumpStatus give text and object views of them for status output.
 */
using System;
using JALNOBEX.Common;

namespace JALNOBEX.Application {

  public class SystemInfo {

    private readonly DateTime loadTimeUtc;
    private readonly DateTime loadTimeLocal;

    public Version DBVersion { get; set; }

    public Version SystemVersion { get; set; }

    public String Name { get; set; }

    public DateTime LastUpdateTime { get; set; }

    public Guid SystemUniqueId { get; set; }

    public Guid Id { get; set; }

    public DateTime LoadTimeUtc {

      get {
        return loadTimeUtc;
      }

    }

    public DateTime LoadTimeLocal {

      get {
        return loadTimeLocal;
      }

    }

    /// <summary>
    /// The two clocks are read one after the other, so they may be a tick apart. The fields are
    /// readonly, so neither changes after construction.
    /// </summary>
    public SystemInfo() {
      loadTimeUtc = DateTime.UtcNow;
      loadTimeLocal = DateTime.Now;
    }     

    public override string ToString() {
      return String.Format("Name: {0}, DBVersion: {1}, SystemVersion: {2}, LastUpdateTime: {3}", Name, DBVersion, SystemVersion, LastUpdateTime);
    }

    public static bool operator == (SystemInfo info1, SystemInfo info2) {
      // Casting to Object compares references, so this operator does not call itself.
      if ((Object) info1 == (Object) info2) {
        return true;
      }

      if ((Object) info1 == null || (Object) info2 == null) {
        return false;
      }

      // Id, SystemUniqueId and the load times are ignored. Version's == compares values, not
      // references.
      return    info1.DBVersion  == info2.DBVersion
             && info1.SystemVersion == info2.SystemVersion
             && info1.Name          == info2.Name
             && info1.LastUpdateTime == info2.LastUpdateTime;
    }

    public static bool operator != (SystemInfo info1, SystemInfo info2) {
      return !(info1 == info2);
    }

    /// <summary>
    /// Unlike ToString, this includes both load times.
    /// </summary>
    public object DumpStatus() {
      return new {
        Name = this.Name,
        DBVersion = this.DBVersion,
        SystemVersion = this.SystemVersion,
        LoadTimeUtc = this.loadTimeUtc,
        LoadTimeLocal = this.loadTimeLocal,
        LastUpdateTime = this.LastUpdateTime
      };
    }
  }
}
