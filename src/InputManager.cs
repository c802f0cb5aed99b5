public static class InputManager
{
    static InputMaster input;

    /// <summary>
    /// One InputMaster shared by the scripts that don't keep their own, enabled when first asked for.
    /// </summary>
    public static InputMaster Input
    {
        get
        {
            if (input == null)
            {
                input = new InputMaster();
                input.Enable();
            }
            return input;
        }
    }
}
