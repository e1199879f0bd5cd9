namespace Power_EvalXpress;

/// <summary>
/// Every page a product root can show; InvalidateFeature shows none.
/// </summary>
public enum FeatureList
{
    InvalidateFeature,
    ADP1055Setup,
    ADP1055AutoSetup,
    ADP1055PWM,
    ADP1055GPIO,
    ADP1055FilterSetting,
    ADP1055Trim,
    ADP1055Monitor,
    ADP1055FlagsAndReadings,
    ADP1055FaultResponse,
    ADP1055PGOOD,
    ADP1055SMBAlert,
    ADP1055CommandAccess,
    ADP1055CheckSum,
    ADP1055EEPROM,
    ADP1055KeyCode,
    ADP1055PMBUSCal,
    ADP1055SoftStart,
    ADP1055SoftStop,
    ADP1055CTRLAdd,
    ADP1055CommandMasking,
    ADP1055IShare,
    ADP1055Temp,
    ADP1055POUT,
    ADP1055IIN,
    ADP1055VOUT,
    ADP1055VIN,
    ADP1055IOUT,
    ADP1055test,
    OBDEREN4015Dashboard,
    OBDEREN4015Engineering,
    OBDEREN4015CoulombCounter,
    OBDEREN4015JEITA,
    OBDEREN4162Dashboard,
    OBDEREN4162JEITA,
    OBDEREN4162Engineering
}

/// <summary>
/// The products the main window offers.
/// </summary>
public enum ProductList
{
    ADP1055,
    OBDEREN4015,
    OBDEREN4162
}

/// <summary>
/// One open-page tab of the ADP1055 footer bar.
/// </summary>
public class EntityStruct
{
    public FeatureList BtnName { get; set; }
    public string Name { get; set; }
}
