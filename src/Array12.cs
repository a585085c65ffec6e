/*
 * Keeps a height-by-width grid in one row-major flat array, so cell (row, col) sits at flat index
 * row * width + col and both index forms reach the same cells.
 */
using System;

public class Array12<T> where T : new()
{
	T[]		array;
	int		m_width, m_height;

	private Array12()
	{
	}
	public Array12( int height, int width )
	{
		array = new T[width * height];

		m_height = height;
		m_width = width;
	}
	public T this[int i] {
		get {
			return array[i];
		}
		set {
			array[i] = value;
		}
	}
	public T this[uint i] {
		get {
			return array[i];
		}
		set {
			array[i] = value;
		}
	}

	public T this[int row, int col]
	{
		get
		{
			// With width 9, row 2 and column 3 map to flat index 21.
			return array[row * m_width + col];
		}
		set
		{
			array[row * m_width + col] = value;
		}
	}
	public T this[uint row, uint col]
	{
		get
		{
			return array[row * m_width + col];
		}
		set
		{
			array[row * m_width + col] = value;
		}
	}
	public T[] Array
	{
		get
		{
			return array;
		}
		set
		{
			// Height and width stay as constructed, so Length keeps reporting the original size.
			array = value;
		}
	}
	public int GetLength1( int dim )
	{
		if( dim == 0 )
		{
			return m_height * m_width;
		}
		throw new IndexOutOfRangeException();
	}
	public int GetLength2( int dim )
	{
		if( dim == 0 )
		{
			return m_height;
		}
		else if( dim == 1 )
		{
			return m_width;
		}
		throw new IndexOutOfRangeException();
	}
	public int Length
	{
		get
		{
			return m_height * m_width;
		}
	}
	public long LongLength
	{
		get
		{
			// The cast comes first so the multiplication runs in long and cannot overflow int.
			return (long)m_height * m_width;
		}
	}
}
