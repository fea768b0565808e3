/*
 * Runs an in-game cheat console. It builds a fixed list of commands bound to a game mode, shows a
 * text field and an optional help list through Unity's immediate-mode GUI, and runs matching
 * commands when input is submitted. toggle opens and closes the console, draw must be called on
 * every GUI pass to render it, and accept executes whatever has been typed. The command actions
 * capture the game mode and this instance, so the help command flips this manager's own state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using framework.events;
using framework.gameframework;
using framework.gameframework.actors;
using framework.gameframework.actors.camera;

namespace framework.diagnostics
{
    public class CheatManager
    {
        /// <summary>
        /// Reassigned by every CheatManager constructor, so these always refer to the commands of
        /// the most recently built manager.
        /// </summary>
        public static CheatCommand RESPAWN_PLAYER;
        public static CheatCommand TOGGLE_MOVEMENT_TYPE;
        public static CheatCommand EQUIP_FLASHLIGHT;
        public static CheatCommand CLIP;
        public static CheatCommand HELP;

        private bool show_console = false;
        private bool show_help = false;
        private string input = "";
        
        private List<CheatCommandBase> commands;
        private Vector2 scroll;

        public bool IsVisible => show_console;

        
        public CheatManager(GameModeBase gameMode)
        {
            RESPAWN_PLAYER = new("respawn_player", "Respawn the player at its starting location", "respawn_player", () =>
            {
                gameMode.respawnPlayer();
            });

            TOGGLE_MOVEMENT_TYPE = new("toggle_movement", "Toggle the movement behaviour of the player", "toggle_movement", () =>
            {
                // do nothing for now
            });

            EQUIP_FLASHLIGHT = new("equip_flashlight", "Equip a flashlight to the player", "equip_flashlight", () => 
            {
                // do nothing for now
            });

            CLIP = new("clip", "Toggle player collision", "clip", () =>
            {
                // The collider is looked up on the owning pawn when the command runs; a pawn
                // without a BoxCollider2D leaves the command with no effect.
                var collider = gameMode.PawnController.OwningPawn.GetComponent<BoxCollider2D>();
                
                if (collider != null)
                {
                    collider.enabled = !collider.enabled;
                }
            });

            HELP = new("help", "Shows a list of commands", "help", () =>
            {
                show_help = !show_help;
            });


            // This order is the order commands are matched in handleInput and listed in the help
            // panel.
            commands = new()
            {
                RESPAWN_PLAYER,
                TOGGLE_MOVEMENT_TYPE,
                EQUIP_FLASHLIGHT,
                CLIP,
                HELP
            };
        }

        public void toggle()
        {
            show_console = !show_console;

            // Hiding the console discards unsent text, so reopening starts with an empty field.
            if (!show_console)
            {
                input = "";
            }
        }

        public void accept()
        {
            if (!show_console)
            {
                return;
            }
            
            handleInput();
            // Input is cleared whether or not any command matched.
            input = "";
        }


        public void draw()
        {
            if (!show_console)
            {
                return;
            }

            // Running vertical offset: when shown, the help panel takes the top 100 pixels and
            // pushes the input box down to y = 100.
            float y = 0f;
            
            if(show_help)
            {


                GUI.Box(new Rect(0, y, Screen.width, 100), "");

                // Content height is 20 pixels per command, so the five built-in commands need 100
                // pixels inside a 90-pixel view and the list scrolls by 10.
                Rect viewport = new Rect(0, 0, Screen.width - 30, 20f * commands.Count);
                
                scroll = GUI.BeginScrollView(new Rect(0, y+5f, Screen.width, 90), scroll, viewport);

                for (int i = 0; i < commands.Count; i++)
                {
                    var command = commands[i];
                    string label = command.Format + " - " + command.Description;
                    
                    Rect labelRect = new Rect(5, 20 * i, viewport.width - 100, 20);
                    GUI.Label(labelRect, label);
                }
                
                GUI.EndScrollView();

                y += 100;
            }
            
            GUI.Box(new Rect(0, y, Screen.width, 30), "");
            // GUI.backgroundColor is global GUI state, so this transparent colour also applies to
            // anything drawn after it in the same GUI pass.
            GUI.backgroundColor = new Color(0,0,0,0);
            input = GUI.TextField(new Rect(10f, y+5f, Screen.width - 20f, 20f), input);
        }

        /// <summary>
        /// Cheat Syntax
        /// </summary>
        private void handleInput()
        {
            // Tokens are split on single spaces; the second token is the argument for
            // one-parameter commands, as in "cmd 5".
            string[] properties = input.Split(' ');

            for (int i = 0; i < commands.Count; ++i)
            {
                CheatCommandBase commandBase = commands[i];

                // Matching is by substring and the loop keeps going, so every command whose ID
                // appears anywhere in the input runs in list order; "help clip" runs CLIP and then
                // HELP.
                if (input.Contains(commandBase.ID))
                {
                    if (commandBase is CheatCommand)
                    {
                        (commandBase as CheatCommand).invoke();
                    }
                    else if (commandBase is CheatCommand<int>)
                    {
                        if (int.TryParse(properties[1], out int result))
                        {
                            (commandBase as CheatCommand<int>).invoke(result);
                        }
                        else
                        {
                            Debug.LogWarning($"Cheat command ( {commandBase.ID},{properties[1]} ) was not parse correctly");
                        }
                    }
                }
            }
        }
    }
}
