/*
 * Advances the turn on the table controller it was given whenever a particular text box reports an
 * edit, and tells the caller whether the control event was handled; the input, data-change and
 * update callbacks do nothing.
 */
using System;

namespace Dialogs
{ 
    public class SelectionHandler : App.Layouts2.HandlerBase
    {
        /// <summary>
        /// Set once in the constructor and used only when a control event matches.
        /// </summary>
        private CardGame.TableController controller;

        public SelectionHandler ( CardGame.TableController tableController, CardGame.HostContext context ) : base ( context )
        {
            controller = tableController;
        } //*****************************************************************

        ~SelectionHandler()
        {
        } //*****************************************************************

        public override void OnEvent(CardGame.InputEvent inputEvent)
        {
        } //*****************************************************************

        public override void OnDataChanged(Object value)
        {
        } //*****************************************************************

        public override void OnUpdate()
        {
        } //*****************************************************************

        public override Boolean OnControlEvent(CardGame.TextBox textBox, CardGame.TextBox.EditRecord record)
        {
            // ReferenceEquals checks that this is the very same object held in bXg, not just an
            // equal one; any other text box returns false.
            if (ReferenceEquals(textBox, bXg))
                controller.AdvanceTurn();
            else
                return false;
            // Reached only after AdvanceTurn has run.
            return true;
        } //*****************************************************************
    } 
} 
