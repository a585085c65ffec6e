/*
 * One entry of the undo and redo lists: a cell set or cleared, or a note turned on or off, with the
 * cell's board, notes and user notes sets and its assigned flag from before and after the change.
 * ActionType carries the names MainForm builds actions with (eCell, eSetSubcell, eClearSubcell) and
 * the names Game's undo and redo switches test (eAssignAction, eUserAddNoteAction,
 * eComputerAddNoteAction); each of Game's names has the value of the matching MainForm name.
 * ToString gives the line shown for the action in the undo and redo drop-downs.
 */
using System;
using System.IO;
using Set = Utilities.Set;

namespace CyviRo
{
    public class Action
    {
        // MainForm counts an undone or redone move when the type is 0, so eCell stays first.
        public enum ActionType
        {
            eCell = 0,
            eSetSubcell,
            eClearSubcell,
            eAssignAction = eCell,
            eUserAddNoteAction = eSetSubcell,
            eComputerAddNoteAction = eClearSubcell
        }

        public ActionType m_eType;
        // The digit set or the note toggled; -1 when the cell was cleared with Delete.
        public int m_nElement;
        public Cell m_Cell;
        public bool m_bUserAddsNotes;

        public Set m_OldBoardSet;
        public Set m_OldNotesSet;
        public Set m_OldUserNotesSet;
        public bool m_bOldUser;

        public Set m_NewBoardSet;
        public Set m_NewNotesSet;
        public Set m_NewUserNotesSet;
        public bool m_bNewUser;

        // Row and column are shown counted from 1, e.g. "Set r2c5 to 7".
        public override string ToString()
        {
            int row = m_Cell.Row + 1;
            int col = m_Cell.Col + 1;
            switch (m_eType)
            {
                case ActionType.eSetSubcell:
                    return string.Format(CyviRo.actionSetNote, Game.Digits()[m_nElement], row, col);

                case ActionType.eClearSubcell:
                    return string.Format(CyviRo.actionClearNote, Game.Digits()[m_nElement], row, col);

                default:
                    if (m_nElement == -1)
                        return string.Format(CyviRo.actionClearCell, row, col);
                    else
                        return string.Format(CyviRo.actionSetCell, Game.Digits()[m_nElement], row, col);
            }
        }

        public bool Read(BinaryReader reader)
        {
            m_eType = (ActionType)reader.ReadInt32();
            m_nElement = reader.ReadInt32();
            m_Cell.Read(reader);
            m_bUserAddsNotes = reader.ReadBoolean();
            m_OldBoardSet.Read(reader);
            m_OldNotesSet.Read(reader);
            m_OldUserNotesSet.Read(reader);
            m_bOldUser = reader.ReadBoolean();
            m_NewBoardSet.Read(reader);
            m_NewNotesSet.Read(reader);
            m_NewUserNotesSet.Read(reader);
            m_bNewUser = reader.ReadBoolean();
            return true;
        }

        public bool Write(BinaryWriter writer)
        {
            writer.Write((int)m_eType);
            writer.Write(m_nElement);
            m_Cell.Write(writer);
            writer.Write(m_bUserAddsNotes);
            m_OldBoardSet.Write(writer);
            m_OldNotesSet.Write(writer);
            m_OldUserNotesSet.Write(writer);
            writer.Write(m_bOldUser);
            m_NewBoardSet.Write(writer);
            m_NewNotesSet.Write(writer);
            m_NewUserNotesSet.Write(writer);
            writer.Write(m_bNewUser);
            return true;
        }
    }
}
