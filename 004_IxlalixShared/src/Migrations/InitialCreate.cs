/*
 * Creates the collection repository's schema: two tables that each hold a string id and an
 * optional serialized-data text column. Up creates both tables, Down drops them again, and
 * BuildTargetModel describes the model as it stands after this migration, which matches the
 * context's snapshot. The id in the Migration attribute places this migration among the others of
 * the same context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Shared.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CollectionRepoContext))]
    [Migration("20210223233628_InitialCreate")]
    public class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The id column is not nullable and becomes the primary key below, while
            // SerializedData may be null, so a row can exist with only its id.
            migrationBuilder.CreateTable(
                name: "SerializedCollectors",
                columns: table => new
                {
                    SerializedCollectorId = table.Column<string>(type: "TEXT", nullable: false),
                    SerializedData = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SerializedCollectors", x => x.SerializedCollectorId);
                });

            // Same shape as the collectors table, but a separate table with its own primary key.
            migrationBuilder.CreateTable(
                name: "SerializedMetaModels",
                columns: table => new
                {
                    SerializedMetaModelId = table.Column<string>(type: "TEXT", nullable: false),
                    SerializedData = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SerializedMetaModels", x => x.SerializedMetaModelId);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops each table that Up created, so any serialized data stored in them is lost when
            // rolling back past this migration.
            migrationBuilder.DropTable(
                name: "SerializedCollectors");

            migrationBuilder.DropTable(
                name: "SerializedMetaModels");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Must describe the same entities, columns and keys that Up creates, since EF Core
            // treats it as this migration's view of the model.
            modelBuilder.HasAnnotation("ProductVersion", "5.0.3");

            modelBuilder.Entity("Ixlalix.Shared.Persistence.SerializedCollector", b =>
                {
                    b.Property<string>("SerializedCollectorId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerializedData")
                        .HasColumnType("TEXT");

                    b.HasKey("SerializedCollectorId");

                    b.ToTable("SerializedCollectors");
                });

            modelBuilder.Entity("Ixlalix.Shared.Persistence.SerializedMetaModel", b =>
                {
                    b.Property<string>("SerializedMetaModelId")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerializedData")
                        .HasColumnType("TEXT");

                    b.HasKey("SerializedMetaModelId");

                    b.ToTable("SerializedMetaModels");
                });
#pragma warning restore 612, 618
        }
    }
}
