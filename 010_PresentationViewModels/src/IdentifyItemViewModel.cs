/*
 * Wraps identify data entities for display. IdentifyItemViewModel copies a word-range entry and
 * turns each of its bit entries into an IdentifyBitItemViewModel through an injected factory. Both
 * classes expose a range label and an IsVisible flag that starts true and notifies only on change.
 */
namespace Presentation.ViewModels
{
    using Domain.Interfaces;
    using Presentation.Interfaces;
    using System;
    using System.Collections.Generic;

    public class IdentifyBitItemViewModel : NotifyPropertyChanged, IIdentifyBitItemViewModel
    {
        private bool                _isVisible;

        /// <summary>
        /// Values are copied once here, so later changes to the entity don't show up.
        /// </summary>
        public IdentifyBitItemViewModel(IIdentifyBitItemEntity entity)
        {
            ArgumentNullException.ThrowIfNull(entity, nameof(entity));

            BitLow = entity.BitLow;
            BitHigh = entity.BitHigh;
            Description = entity.Description;
            Value = entity.Value;
            Name = entity.Name;
            Type = entity.Type;
            IsVisible = true;
        }

        public uint BitLow { get; private set; }

        public uint BitHigh { get; private set; }

        /// <summary>
        /// Prints a single number when the range covers one bit, with the low bit first otherwise:
        /// BitLow 3 and BitHigh 7 give "3-7", while 5 and 5 give "5".
        /// </summary>
        public string Bits => BitLow != BitHigh ? ($"{BitLow.ToString()}-{BitHigh.ToString()}") : $"{BitLow.ToString()}";

        public string Description { get; private set; }

        public string Value { get; private set; }

        public string Name { get; private set; }
        public string Type { get; private set; }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    this.OnPropertyChanged(nameof(this.IsVisible));
                }
            }
        }
    }
    
    public class IdentifyItemViewModel : NotifyPropertyChanged, IIdentifyItemViewModel
    {
        private bool _isVisible;
        private Func<IIdentifyBitItemEntity, IIdentifyBitItemViewModel> _bitItemCreator;
        /// <summary>
        /// Like the bit item, it copies the entity's values once. These properties have no setter,
        /// so they can't change after construction.
        /// </summary>
        public IdentifyItemViewModel(IIdentifyItemEntity entity, Func<IIdentifyBitItemEntity, IIdentifyBitItemViewModel> bitItemCreator)
        {
            ArgumentNullException.ThrowIfNull(entity, nameof(entity));
            ArgumentNullException.ThrowIfNull(bitItemCreator, nameof(bitItemCreator));

            IdentifyType = entity.IdentifyType;
            WordHigh = entity.WordHigh;
            WordLow = entity.WordLow;
            Description = entity.Description;
            Value = entity.Value;
            Type = entity.Type;
            _bitItemCreator = bitItemCreator;
            IsVisible = true;
            // Child view models are created in the entity's list order, one per bit entry; an
            // empty list leaves Bits empty.
            Bits = new List<IIdentifyBitItemViewModel>();
            entity.Bits.ForEach((IIdentifyBitItemEntity bit) =>
            {
                this.Bits.Add(_bitItemCreator.Invoke(bit));
            });
        }

        public IdentifyType IdentifyType { get; }

        public uint WordLow { get; }

        public uint WordHigh { get; }

        public string Description { get; }

        public string Value { get; }

        public string Type { get; }

        /// <summary>
        /// Same format as the bit label: WordLow 10 and WordHigh 12 give "10-12", and equal words
        /// give one number.
        /// </summary>
        public string Words => WordHigh != WordLow ? ($"{WordLow.ToString()}-{WordHigh.ToString()}") : $"{WordLow.ToString()}";
        

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    this.OnPropertyChanged(nameof(this.IsVisible));
                }
            }
        }
        /// <summary>
        /// The property can't be reassigned, but the list it returns can still be changed by
        /// callers.
        /// </summary>
        public List<IIdentifyBitItemViewModel> Bits { get;  }

        
    }
}
