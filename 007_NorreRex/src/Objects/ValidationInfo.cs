/*
 * Result of validating a login, with the credentials used, the database to open, device and app
 * details, and flags such as precaching, password change and reset requests. Copy gives a new
 * instance with duplicated credentials.
 */
using NorreRex.Enums;
using System;

namespace NorreRex.Objects
{
  public class ValidationInfo : Interfaces.IBiomeCopy<ValidationInfo>
  {
    protected ValidationInfo()
    {
    }

    public AbstractValidationCredentials Credentials { get; set; }

    public String Name { get; set; }

    public ValidationResult ValidationResult { get; set; }

    public String DBPath { get; set; }
    public DataLayerTypes DBType { get; set; }

    public bool PrecachingRequired { get; set; }

    public String DepartmentName { get; set; }

    public String URL { get; set; }

    public bool PasswordChanged { get; set; }

    public string DeviceID { get; set; }

    public bool Demo { get; set; }

    public bool IsFirstLogin { get; set; }

    public Guid AppGuid { get; set; }

    public String VersionNumber { get; set; }

    public String DeviceDescription { get; set; }

    public String OSVersion { get; set; }

    public bool ResetDataRequested { get; set; }

    public bool IsCognitoLogin
    {
      get
      {
        // False when Credentials is null or any other credentials type.
        return Credentials is CognitoValidationCredentials;
      }
    }

    /// <summary>
    /// Credentials must not be null, since their own Copy is called. ValidationResult, Demo and
    /// IsFirstLogin are not assigned and keep their default values in the result.
    /// </summary>
    public ValidationInfo Copy()
    {
      return new ValidationInfo
      {
        Credentials = Credentials.Copy(),
        DBPath = DBPath,
        DepartmentName = DepartmentName,
        DeviceID = DeviceID,
        Name = Name,
        PrecachingRequired = PrecachingRequired,
        URL = URL,
        DBType = DBType,
        AppGuid = AppGuid,
        PasswordChanged = PasswordChanged,
        VersionNumber = VersionNumber,
        DeviceDescription = DeviceDescription,
        OSVersion = OSVersion,
        ResetDataRequested = ResetDataRequested
      };
    }
  }
}
