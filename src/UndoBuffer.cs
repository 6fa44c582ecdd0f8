/*
 * Keeps a fixed-size history of deep-copied statement lists with a cursor at the current state.
 * addUndo stores a new state after the cursor and discards any redo states; Undo and Redo move the
 * cursor and return a fresh copy. When the array is full, the oldest state is dropped by shifting
 * all states one slot left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelXBRLGen.BusinessModel.Presentation;

namespace ExcelXBRLGen
{
    class UndoBuffer
    {
        /// <summary>
        /// Slot index holds the current state; earlier non-null slots are undo states and later
        /// ones are redo states.
        /// </summary>
        private List<StatementExtLinkRole>[] buffer;
        private int index;
        public bool allowAddToUndo = true;

        public UndoBuffer()
        {
        }

        public UndoBuffer(List<StatementExtLinkRole> startState, int size)
        {
            buffer = new List<StatementExtLinkRole>[size];
            buffer[0] = cloneState(startState);
            index = 0;
        }

        public List<StatementExtLinkRole> Undo()
        {
            // When undo is not possible the cursor stays put and a copy of the current state is
            // returned, so callers always get a list.
            if (canUndo())
            {
                index--;
                return cloneState(buffer[index]);
            }
            else
            {
                return cloneState(buffer[index]);
            }
        }

        public List<StatementExtLinkRole> Redo()
        {
            if (canRedo() == true)
            {
                index++;
                return cloneState(buffer[index]);
            }
            else
            {
                return cloneState(buffer[index]);
            }
        }

        public void addUndo(List<StatementExtLinkRole> item)
        {
            // With size 3 and index 2, 2 + 2 > 3: the oldest state is shifted out and index
            // becomes 1, then 2 again, so the new state lands in the last slot.
            if (index + 2 > buffer.Length) { shiftBufferLeft(); index--; }

            index++;

            // Slots past the new index hold the undone states, which a new edit leaves behind.
            Array.Clear(buffer, index, buffer.Length - index);
            buffer[index] = cloneState(item);
        }

        /// <summary>
        /// Deep copy, so that neither later edits to the live statements nor edits to a state
        /// handed back by Undo or Redo alter stored history.
        /// </summary>
        private static List<StatementExtLinkRole> cloneState(List<StatementExtLinkRole> item)
        {
            List<StatementExtLinkRole> itemClone = new List<StatementExtLinkRole>();
            foreach (StatementExtLinkRole element in item)
            {
                itemClone.Add((StatementExtLinkRole)element.Clone());
            }
            return itemClone;
        }

        private void shiftBufferLeft()
        {
            for (int i = 1; i < buffer.Length; i++)
            {
                buffer[i - 1] = buffer[i];
            }
        }

        public bool canUndo()
        {
            if (index - 1 < 0) { return false; }
            if (buffer[index - 1] == null) { return false; }
            return true;
        }

        public bool canRedo()
        {
            if (index + 1 >= buffer.Length) { return false; }
            if (buffer[index + 1] == null) { return false; }
            // An empty list in the next slot is not treated as a redo state.
            if (buffer[index + 1].Count < 1) { return false; }
            return true;
        }
    }
}
