/*
 * Wraps cheat console commands as objects carrying an ID, a description and a usage format, plus
 * the action to run. The non-generic form runs a parameterless action; the generic form forwards
 * one typed argument, and CheatManager tells the two apart by type when input is submitted.
 */
using System;
using UnityEngine;

namespace framework.diagnostics
{
    public abstract class CheatCommandBase
    {
        private string command_id;
        private string command_decription;
        private string command_format;

        public string ID => command_id;
        public string Description => command_decription;
        public string Format => command_format;

        
        /// <summary>
        /// ID is what typed console input is matched against; Format and Description are only shown
        /// in the help list.
        /// </summary>
        public CheatCommandBase(string id, string description, string format)
        {
            command_id = id;
            command_decription = description;
            command_format = format;
        }
    }

    public class CheatCommand : CheatCommandBase
    {
        private Action command;

        public CheatCommand(string id, string description, string format, Action cmd) : base(id, description, format)
        { 
            command = cmd;
        }

        public void invoke()
        {
            command();
        }
    }

    public class CheatCommand<T> : CheatCommandBase
    {
        private Action<T> command;

        public CheatCommand(string id, string description, string format, Action<T> cmd) : base(id, description, format)
        {
            command = cmd;
        }

        public void invoke(T value)
        {
            command(value);
        }
    }

}
