/*
 * Where an AI action can appear: flyout, left button, right button.
 */
namespace Raldero.ai.Desktop.Enums;

public enum AiActionPlacement
{
    Flyout,
    ButtonLeft,
    ButtonRight
}
