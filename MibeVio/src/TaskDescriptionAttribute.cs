using System;

namespace MibeVio
{
    /// <summary>
    /// Names the task that a window carries out (SaidaUI: "Venda").
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
