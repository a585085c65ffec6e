/*
 * The undo and redo lists of a game, each kept oldest first with the newest action at the end.
 * Undoing moves the newest undo action onto the redo list and redoing moves it back; a new action
 * empties the redo list. GetUndoAction(n) and GetRedoAction(n) count back from the newest action,
 * which is n = 0. Read and Write move both lists to and from game files after a key int.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CyviRo
{
    public class ActionList
    {
        private List<Action> m_UndoList = new List<Action>();
        private List<Action> m_RedoList = new List<Action>();

        private static int m_ActionListKey = 20731;

        public void EraseLists()
        {
            m_UndoList.Clear();
            m_RedoList.Clear();
        }

        public bool IsUndoListPopulated()
        {
            return m_UndoList.Count > 0;
        }

        public bool IsRedoListPopulated()
        {
            return m_RedoList.Count > 0;
        }

        public int UndoActionListSize => m_UndoList.Count;

        public int RedoActionListSize => m_RedoList.Count;

        public Action GetUndoAction(int n)
        {
            return m_UndoList[m_UndoList.Count - 1 - n];
        }

        public Action GetRedoAction(int n)
        {
            return m_RedoList[m_RedoList.Count - 1 - n];
        }

        public Action.ActionType UndoActionType()
        {
            return GetUndoAction(0).m_eType;
        }

        public Action.ActionType RedoActionType()
        {
            return GetRedoAction(0).m_eType;
        }

        public void AddUndoActionAndClearRedoList(Action action)
        {
            m_UndoList.Add(action);
            m_RedoList.Clear();
        }

        // Takes the newest undo action, puts it on the redo list and returns it.
        public Action GetAndMoveNextUndoAction()
        {
            Action action = GetUndoAction(0);
            m_UndoList.RemoveAt(m_UndoList.Count - 1);
            m_RedoList.Add(action);
            return action;
        }

        // Takes the newest redo action, puts it back on the undo list and returns it.
        public Action GetAndMoveNextRedoAction()
        {
            Action action = GetRedoAction(0);
            m_RedoList.RemoveAt(m_RedoList.Count - 1);
            m_UndoList.Add(action);
            return action;
        }

        public bool Read(BinaryReader reader)
        {
            int key = reader.ReadInt32();
            if (key != m_ActionListKey)
                throw new Exception();

            EraseLists();
            ReadList(reader, m_UndoList);
            ReadList(reader, m_RedoList);
            return true;
        }

        public bool Write(BinaryWriter writer)
        {
            writer.Write(m_ActionListKey);
            WriteList(writer, m_UndoList);
            WriteList(writer, m_RedoList);
            return true;
        }

        // Each list is written as its count and then its actions, oldest first.
        private static void ReadList(BinaryReader reader, List<Action> list)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Action action = new Action();
                action.Read(reader);
                list.Add(action);
            }
        }

        private static void WriteList(BinaryWriter writer, List<Action> list)
        {
            writer.Write(list.Count);
            for (int i = 0; i < list.Count; i++)
                list[i].Write(writer);
        }
    }
}
