/*
 * Carries an event's name, an optional category and an untyped message, and declares the
 * AutomationEventHandler delegate, whose handlers receive the sending IAutomationServer along with
 * these arguments.
 */
using System;
 
namespace AutomationInterface
{
    public class AutomationEventHandlerArgs: EventArgs
    {
        public string Name
        {
            get { return name; }
        }
        public object Message
        {
            get { return message; }
        }
        public string Category
        {
            get { return category; }
            // Category is the only settable property, so events built with a two-argument
            // constructor can be given a category afterwards; otherwise it stays null.
            set { category = value; }
        }
        public AutomationEventHandlerArgs(string name, string msg)
        {
            this.name = name;
            message = msg;
        }
        public AutomationEventHandlerArgs(string name, object msg)
        {
            this.name = name;
            message = msg;
        }
        public AutomationEventHandlerArgs(string category, string name, object msg)
        {
            this.category = category;
            this.name = name;
            message = msg;
        }
 
        private string name = null;
        private object message = null;
        private string category = null;
    }
 
    public delegate void AutomationEventHandler(IAutomationServer sender, AutomationEventHandlerArgs args);
}
