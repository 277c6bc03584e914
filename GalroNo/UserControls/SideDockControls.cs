using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GalroNo.UserControls;

// The field controls of the side dock panels: each is the plain WPF control of its kind.

/// <summary>
/// A value the user types.
/// </summary>
public class SDValueTextBox : TextBox
{
}

/// <summary>
/// An option that is on or off.
/// </summary>
public class SDCheckBox : CheckBox
{
}

/// <summary>
/// Shows or hides the group of fields below it.
/// </summary>
public class SDShowHideToggle : ToggleButton
{
}

/// <summary>
/// A value with a button that runs its command.
/// </summary>
public class SDValueButton : Button
{
}

/// <summary>
/// A value chosen from a list.
/// </summary>
public class SDComboBox : ComboBox
{
}
