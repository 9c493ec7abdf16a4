/*
 * Holds one CNC command with its code, its dimension from the start or end, its length and its
 * tolerance, as plain mutable values. Build it empty and set the properties, or pass all five
 * values to the full constructor; nothing checks or converts the values between the fields and
 * their properties.
 */
using System.ComponentModel;

namespace QuareZo.ElementExtentions.StorageClasses.CNC.DataClasses;

public class CncCommandInfo : INotifyPropertyChanged
{
    private CncCommand command;
    /// <summary>
    /// Starts as an empty string, so a default-built instance never returns null here until a
    /// caller assigns null.
    /// </summary>
    private string commandCode = "";
    private double dimensionFromStartEnd;
    private double commandTolerance;
    private double commandLength;

    /// <summary>
    /// Leaves every double at 0 and the command at the default value of CncCommand.
    /// </summary>
    public CncCommandInfo()
    {
    }

    /// <summary>
    /// Length comes before tolerance here, unlike the field order; both are double, so swapped
    /// arguments still compile.
    /// </summary>
    public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength, double commandTolerance)
    {
        this.command = command;
        this.commandCode = commandCode;
        this.dimensionFromStartEnd = dimensionFromStartEnd;
        this.commandLength = commandLength;
        this.commandTolerance = commandTolerance;
    }

    public CncCommand Command
    {
        get => command;
        set => command = value;
    }

    public string CommandCode
    {
        get => commandCode;
        set => commandCode = value;
    }

    public double DimensionFromStartEnd
    {
        get => dimensionFromStartEnd;
        set => dimensionFromStartEnd = value;
    }

    public double CommandTolerance
    {
        get => commandTolerance;
        set => commandTolerance = value;
    }

    public double CommandLength
    {
        get => commandLength;
        set => commandLength = value;
    }

    public event PropertyChangedEventHandler PropertyChanged;

}
