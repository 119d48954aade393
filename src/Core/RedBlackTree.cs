/*
 * An ordered map from keys to values, held in a red-black tree. Keys are compared by an optional
 * IComparer, or else by casting them to IComparable. Add links a new leaf and FixAfterInsertion
 * recolors and rotates up the tree. Remove unlinks the node through DeleteNode, which first trades
 * places with the in-order successor when the node has two children, and then FixAfterDeletion
 * rebalances. TreeEnumerator walks keys in order through Successor, starting at the minimum or at
 * the first key not less than a given one.
 */
using System;
using System.Collections;

namespace Core
{
	// A binary search tree is a red/black tree if it satisfies the following red/black properties:
	// 1. Every node is either red or black
	// 2. Every leaf (nil) is black
	// 3. If a node is red, then both its children are black
	// 4. Every simple path from a node to a descendant leaf contains the same number of black nodes
	// 5. The root is always black
	public class RedBlackTree {
		/// <summary>
		/// IsBlack starts true, which keeps a lone root black; FixAfterInsertion turns every other
		/// new node red.
		/// </summary>
		public class Node {
			public object Key;
			public object Value = null;
			public Node Parent = null; // parent
			public Node Left = null; // left
			public Node Right = null; // right
			public bool IsBlack = true; // black or red
			
			public Node (object key, object value, Node parent) {
				this.Key = key;
				this.Value = value;
				this.Parent = parent;
			}

			public object GetKey() { 
				return this.Key;
			}

			public object GetValue() { 
				return this.Value;
			}

			public object SetValue (object value) { 
				object oldValue = this.Value;
				this.Value = value; 
				return oldValue; 
			}

			public override string ToString() {
				return this.Key + "=" + this.Value;
			}
		}

		/// <summary>
		/// In-order enumerator: next holds the node MoveNext will return, prepared one step ahead,
		/// and Current, Value and Key read the node last returned, so they are valid only after
		/// MoveNext has returned true.
		/// </summary>
		public class TreeEnumerator : IEnumerator {
			private Node next;
			private Node current;
			private RedBlackTree tree;
			private object startKey;

			// Constructor:
			public TreeEnumerator(RedBlackTree tree) {
				this.tree = tree;
				this.current = null; // initial value is undefined, see also MoveNext()
				this.next = tree.FindMinimum(); // get node of first sequence element
			}

			// Constructor:
			public TreeEnumerator(RedBlackTree tree, object key) {
				this.tree = tree;
				this.startKey = key;
				this.current = null; // initial value is undefined, see also MoveNext()
				this.next = tree.FindFirstAtOrAfter(key); // get node of first sequence element
			}

			public bool MoveNext() {
				if (this.next == null)
					return false; // no next element
				else {
					this.current = next; // node.value is current element, see also Value()
					this.next = this.tree.Successor(this.next); // move to successor (in-order)
					return (this.current != null); // does node.value exist?
				}
			}

			object IEnumerator.Current {
				get { return this.Value; }
			}

			public object Value {
				get { 
					return this.current.Value; 
				}
			}

			public object Key {
				get { 
					return this.current.Key; 
				}
			}

			/// <summary>
			/// A null startKey restarts at the minimum; otherwise enumeration restarts at the first
			/// key not less than startKey.
			/// </summary>
			public void Reset() {
				this.current = null; // initial value is undefined, see also MoveNext()
				if (this.startKey == null) 
					this.next = this.tree.FindMinimum(); // get node of first sequence element
				else
					this.next = this.tree.FindFirstAtOrAfter(this.startKey); // get node of first sequence element
			}
		} // ENUMERATOR
		
		/// <summary>
		/// Values for IsBlack: Red is false, so IsBlack = Red makes a node red.
		/// </summary>
		private const bool Red = false;
		private const bool Black = true;

		/// <summary>
		/// When null, keys are ordered through IComparable, so every key must implement it.
		/// </summary>
		private IComparer comparer = null;
		private Node root = null;
		private int count = 0;

		public RedBlackTree() {}

		public RedBlackTree(IComparer c) {
			this.comparer = c;
		}

		public int Count { 
			get { return this.count; }
		}

		public bool ContainsKey (object key) {
			return this.FindNode(key) != null;
		}

		public object this[object key] { 
			// A missing key and a stored null value both give null; ContainsKey tells them apart.
			get { 
				Node node = this.FindNode(key);
				return (node == null ? null : node.Value); 
			}
		}

		public IComparer GetComparer() {
			return this.comparer;
		}

		public IEnumerator GetEnumerator() {
			return new TreeEnumerator(this);
		}
		public IEnumerator GetEnumeratorFrom(object key) {
			return new TreeEnumerator(this, key);
		}

		private Node FindNode(object key) {
			Node p = this.root;
			while (p != null) {
				int cmp = this.CompareKeys(key, p.Key);
				if (cmp == 0) return p;
				if (cmp < 0) p = p.Left; else p = p.Right;
			} 
			return null;
		}

		/// <summary>
		/// Returns the node with the smallest key not less than key, or null. Example with root 20
		/// and keys 10, 20, 30: key 25 goes right to 30, finds no left child there and returns 30;
		/// key 35 finds no right child at 30, climbs past right-child links and returns null.
		/// </summary>
		public Node FindFirstAtOrAfter(object key) {
			Node p = this.root;
			if (p != null) {
				while (true) {
					int cmp = this.CompareKeys(key, p.Key);
					if (cmp == 0) return p;
					if (cmp < 0) { 
						if (p.Left != null) p = p.Left; else return p;
					} else { // cmp > 0
						if (p.Right != null) p = p.Right; else {
							Node parent = p.Parent;
							Node ch = p;
							while (parent != null && ch == parent.Right) {
								ch = parent; parent = parent.Parent;
							}
							return parent;
						}
					}
				} 
			}
			return null;
		}

		/// <summary>
		/// Descends as in a search and links the new node as a leaf; a duplicate key throws, and
		/// every other case returns null.
		/// </summary>
		public object Add(object key, object value) {
			Node p = this.root;
			if (p == null) {
				this.count++;
				this.root = new Node(key, value, null);
				return null;
			}
			
			while (true) {
				int cmp = this.CompareKeys(key, p.Key);
				if (cmp == 0) {
					throw new AppException(); 
				} else if (cmp < 0) {
					if (p.Left != null) 
						p = p.Left; 
					else {
						this.count++;
						p.Left = new Node(key, value, p);
						this.FixAfterInsertion(p.Left);
						return null;
					}
				} else { // cmp > 0
					if (p.Right != null) 
						p = p.Right; 
					else {
						this.count++;
						p.Right = new Node(key, value, p);
						this.FixAfterInsertion(p.Right);
						return null;
					}
				}
			} 
		}

		/// <summary>
		/// Returns the removed value, or null when the key is absent.
		/// </summary>
		public object Remove(object key) {
			Node p = this.FindNode(key);
			if (p == null) 
				return null;
			else {
				object value = p.Value;
				this.DeleteNode(p);
				return value;
			} 
		}

		public void Clear() {
			this.count = 0;
			this.root = null;
		}

		public Node FindMinimum() {
			Node node = root;
			if (node != null)
				while (node.Left != null)
					node = node.Left; 
			return node;
		}

		private int CompareKeys(object k1, object k2) {
			return comparer == null 
				? ((IComparable)k1).CompareTo(k2) 
				: comparer.Compare(k1, k2);
		}

		/// <summary>
		/// These helpers treat a null node as black and return null instead of throwing, so the
		/// fix-up loops can ask about a missing uncle or grandparent.
		/// </summary>
		private static bool IsBlackOrNull(Node p) {
			return p == null || p.IsBlack;
		}

		private static Node ParentOf(Node p) {
			return p == null ? null : p.Parent;
		}

		private static void SetColor(Node p, bool c) {
			if (p!=null) p.IsBlack = c;
		}

		private static Node LeftOf(Node p) {
			return p == null ? null : p.Left;
		}

		private static Node RightOf(Node p) {
			return p == null ? null : p.Right;
		}

		/// <summary>
		/// p's right child r takes p's place, p becomes r's left child, and r's old left subtree
		/// becomes p's right; p.Right must not be null.
		/// </summary>
		private void RotateLeft (Node p) {
			Node r = p.Right;
			p.Right = r.Left;
			
			if (r.Left != null)
				r.Left.Parent = p;
			r.Parent = p.Parent;

			if (p.Parent == null) 
				this.root = r; 
			else if (p.Parent.Left == p) 
				p.Parent.Left = r;
			else 
				p.Parent.Right = r;

			r.Left = p;
			p.Parent = r;
		}

		private void RotateRight (Node p) {
			Node l = p.Left;
			p.Left = l.Right;

			if (l.Right != null)
				l.Right.Parent = p;
			l.Parent = p.Parent;

			if (p.Parent == null)
				this.root = l;
			else if (p.Parent.Right == p)
				p.Parent.Right = l;
			else
				p.Parent.Left = l;
			
			l.Right = p;
			p.Parent = l;
		}

		/// <summary>
		/// x is colored red, and the loop runs while its parent is red. With a red uncle, parent
		/// and uncle turn black, the grandparent turns red, and x moves up two levels. Otherwise an
		/// inner-side x is first rotated outward; then the parent turns black, the grandparent red,
		/// and a rotation at the grandparent puts the black parent on top, which ends the loop.
		/// </summary>
		private void FixAfterInsertion(Node x) {
			x.IsBlack = Red;
			while (x != null && x != this.root && !x.Parent.IsBlack) {
				if (ParentOf(x) == LeftOf(ParentOf(ParentOf(x)))) {
					Node y = RightOf(ParentOf(ParentOf(x)));
					if (!IsBlackOrNull(y)) {
						SetColor(ParentOf(x), true);
						SetColor(y, true);
						SetColor(ParentOf(ParentOf(x)), false);
						x = ParentOf(ParentOf(x));
					} else {
						if (x == RightOf(ParentOf(x))) {
							x = ParentOf(x);
							this.RotateLeft(x);
						}
						SetColor(ParentOf(x), true);
						SetColor(ParentOf(ParentOf(x)), false);
						if (ParentOf(ParentOf(x)) != null) {
							this.RotateRight(ParentOf(ParentOf(x)));
						}
					}
				} else {
					Node y = LeftOf(ParentOf(ParentOf(x)));
					if (!IsBlackOrNull(y)) {
						SetColor(ParentOf(x), true);
						SetColor(y, true);
						SetColor(ParentOf(ParentOf(x)), false);
						x = ParentOf(ParentOf(x));
					} else {
						if (x == LeftOf(ParentOf(x))) {
							x = ParentOf(x);
							this.RotateRight(x);
						}
						SetColor(ParentOf(x), true);
						SetColor(ParentOf(ParentOf(x)), false);
						if (ParentOf(ParentOf(x)) != null) {
							this.RotateLeft(ParentOf(ParentOf(x)));
						}
					}
				}
			}
			this.root.IsBlack = true;
		}						

		/// <summary>
		/// The leftmost node of the right subtree, or else the first ancestor reached from its left
		/// side; null after the largest key.
		/// </summary>
		private Node Successor(Node t) {
			if (t == null) 
				return null;
			else if (t.Right != null) {
				Node p = t.Right;
				while (p.Left != null)
					p = p.Left;
				return p;
			} else {
				Node p = t.Parent;
				Node ch = t;
				while (p != null && ch == p.Right) {
					ch = p;
					p = p.Parent;
				}
				return p;
			}
		}

		/// <summary>
		/// A node with two children trades places with its in-order successor: the nodes move and
		/// keep their keys and values. Because the successor has no left child, p then has at most
		/// one child to splice out.
		/// </summary>
		private void DeleteNode(Node p) {
			this.count--;

			if (p.Left != null && p.Right != null) {
				Node s = this.Successor(p);
				this.SwapPosition(s, p);
			}
			
			Node ch = p.Left != null ? p.Left : p.Right;
			if (ch != null) {
				ch.Parent = p.Parent;
				if (p.Parent == null)
					this.root = ch;
				else if (p == p.Parent.Left)
					p.Parent.Left = ch;
				else
					p.Parent.Right = ch;
				p.Parent = p.Left = p.Right = null;
				// Removing a black node leaves its paths one black short, so the fix starts from
				// the child that took its place.
				if (p.IsBlack) this.FixAfterDeletion(ch);
			} else if (p.Parent == null) {
				this.root = null;
			} else {
				// With no child to stand in, p itself serves as x while still linked, since the
				// fix reads its parent and sibling; it is detached only afterward.
				if (p.IsBlack) this.FixAfterDeletion(p);
				if (p.Parent != null) {
					if (p == p.Parent.Left)
						p.Parent.Left = null;
					else if (p == p.Parent.Right)
						p.Parent.Right = null;
					p.Parent = null;
				}
			}
		}

		/// <summary>
		/// x carries an extra black. A red sibling is first rotated above the parent. If the
		/// sibling then has two black children, it turns red and the extra black moves up.
		/// Otherwise its far child is made red, the sibling takes the parent's color, parent and
		/// far child turn black, and a rotation ends the loop.
		/// </summary>
		private void FixAfterDeletion(Node x) {
			while (x != this.root && IsBlackOrNull(x)) {
				if (x == LeftOf(ParentOf(x))) {
					Node zen = RightOf(ParentOf(x));
					if (!IsBlackOrNull(zen)) {
						SetColor(zen, true);
						SetColor(ParentOf(x), false);
						this.RotateLeft(ParentOf(x));
						zen = RightOf(ParentOf(x));
					}
					if (IsBlackOrNull(LeftOf(zen)) && IsBlackOrNull(RightOf(zen))) {
						SetColor(zen, false);
						x = ParentOf(x);
					} else {
						if (IsBlackOrNull(RightOf(zen))) {
							SetColor(LeftOf(zen), true);
							SetColor(zen, false);
							this.RotateRight(zen);
							zen = RightOf(ParentOf(x));
						}
						SetColor(zen, IsBlackOrNull(ParentOf(x)));
						SetColor(ParentOf(x), true);
						SetColor(RightOf(zen), true);
						this.RotateLeft(ParentOf(x));
						x = this.root;  // double check
					}
				} else {
					Node z = LeftOf(ParentOf(x));
					if (!IsBlackOrNull(z)) {
						SetColor(z, true);
						SetColor(ParentOf(x), false);
						this.RotateRight(ParentOf(x));
						z = LeftOf(ParentOf(x));
					}
					if (IsBlackOrNull(RightOf(z)) && IsBlackOrNull(LeftOf(z))) {
						SetColor(z, false);
						x = ParentOf(x);
					} else {
						if (IsBlackOrNull(LeftOf(z))) {
							SetColor(RightOf(z), true);
							SetColor(z, false);
							this.RotateLeft(z);
							z = LeftOf(ParentOf(x));
						}
						SetColor(z, IsBlackOrNull(ParentOf(x)));
						SetColor(ParentOf(x), true);
						SetColor(LeftOf(z), true);
						this.RotateRight(ParentOf(x));
						x = this.root;  // double check
					}
				}
			}
			SetColor(x, true);
		}

		/// <summary>
		/// Exchanges the tree positions, colors and root status of x and y without touching keys or
		/// values. The x == yp and y == xp branches cover one node being the other's parent, where
		/// plain link swapping would point a node at itself.
		/// </summary>
		private void SwapPosition(Node x, Node y) {
			Node xp = x.Parent;
			Node xl = x.Left;
			Node xr = x.Right;
			Node yp = y.Parent;
			Node yl = y.Left;
			Node yr = y.Right;
			
			// xisroot and yisroot are true when the node is its parent's left child, read before
			// any links change.
			bool xisroot = x.Parent != null && x == x.Parent.Left;
			bool yisroot = yp != null && y == yp.Left;

			if (x == yp) {
				x.Parent = y;
				if (yisroot) {
					y.Left = x; 
					y.Right = xr; 
				} else {
					y.Right = x; 
					y.Left = xl;
				}
			} else {
				x.Parent = yp;
				if (yp != null)
					if (yisroot) yp.Left = x;
					else yp.Right = x;
				y.Left = xl; 
				y.Right = xr;
			}
			if (y == xp) {
				y.Parent = x;
				if (xisroot) {
					x.Left = y; 
					x.Right = yr; 
				} else {
					x.Right = y; 
					x.Left = yl;
				}
			} else {
				y.Parent = xp;
				if (xp != null)
					if (xisroot) xp.Left = y;
					else xp.Right = y;
				x.Left = yl; 
				x.Right = yr;
			}
			if (x.Left != null) x.Left.Parent = x;
			if (x.Right != null) x.Right.Parent = x;
			if (y.Left != null) y.Left.Parent = y;
			if (y.Right != null) y.Right.Parent = y;

			// Swapping colors leaves the color at each position unchanged, so the red-black
			// properties still hold.
			bool swap = x.IsBlack;
			x.IsBlack = y.IsBlack;
			y.IsBlack = swap;

			if (this.root == x) 
				this.root = y; 
			else if (this.root == y) 
				this.root = x;
		}
	} // RedBlackTree
}
